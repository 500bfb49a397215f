using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using OpenSea;
using Xunit;

// The game's state is static and its window and GL context belong to one thread, so every test
// runs one at a time on the one shared Engine.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace OpenSea.Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection
    {
    }

    /// <summary>
    /// Creates the one Engine of the test run and steps it frame by frame.
    /// </summary>
    static class GameRunner
    {
        static Engine engine;
        static bool menuShownAtStart;
        static object platform;
        static MethodInfo pumpEvents;

        public static Engine Engine
        {
            get { return engine; }
        }

        /// <summary>
        /// Starts the Engine on the first call: its first frame loads the content and shows the
        /// main menu.
        /// </summary>
        public static void Start()
        {
            if (engine == null)
            {
                engine = new Engine();
                platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine);
                pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
                engine.RunOneFrame();
                menuShownAtStart = MainDatabase.InterfaceStatus.mainMenuActive;
            }
        }

        /// <summary>
        /// Whether the first frame showed the main menu.
        /// </summary>
        public static bool MenuShownAtStart
        {
            get { return menuShownAtStart; }
        }

        /// <summary>
        /// Clicks the game window at x, y as a player does: the pointer is put there and the X
        /// server's left button is held for a few frames.
        /// </summary>
        public static void Click(int x, int y)
        {
            Mouse.SetPosition(x, y);
            // The game reads the pointer from X events; a small move after the warp sends one.
            Xdotool("mousemove_relative 1 1");
            Frames(2);
            Xdotool("mousedown 1");
            Frames(3);
            Xdotool("mouseup 1");
            Frames(2);
        }

        /// <summary>
        /// Clicks a button where it stands, for the codes whose work is written inside
        /// Button.ClickHandler.
        /// </summary>
        public static void Click(Button button)
        {
            Click(button.ButtonImage.X + button.ButtonImage.SpriteTexture.Width / 2 - 1,
                button.ButtonImage.Y + button.ButtonImage.SpriteTexture.Height / 2 - 1);
        }

        static void Xdotool(string arguments)
        {
            using (Process process = Process.Start("xdotool", arguments))
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// A private static field of the game, for what a test reads that the game keeps to itself.
        /// </summary>
        public static object Field(Type type, string name)
        {
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                // The SDL platform's own loop step takes the window's events (pointer, keys,
                // focus) before each frame, as Game.Run does.
                pumpEvents.Invoke(platform, null);
                engine.RunOneFrame();
            }
        }

        /// <summary>
        /// Steps until the running fade has gone to black and back.
        /// </summary>
        public static void FinishFade()
        {
            for (int i = 0; i < 200 && !FadeScene.Faded; i++)
            {
                Frames(1);
            }
            for (int i = 0; i < 200 && FadeScene.Faded; i++)
            {
                Frames(1);
            }
            Assert.False(FadeScene.Faded);
        }

        /// <summary>
        /// What the menu's start button (54) does, played to the end of the fade.
        /// </summary>
        public static void EnterSantoDomingo()
        {
            Start();
            TownScene.ChangeSceneToSantoDomingo();
            FinishFade();
        }

        public static void EnterPortRoyal()
        {
            Start();
            TownScene.ChangeSceneToPortRoyal();
            FinishFade();
        }
    }
}
