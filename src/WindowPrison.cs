/*
 * Static prison window that only shows a background, a close button and a "Not available in this
 * version" text. Show subscribes UpdateContent, marks the window active and freezes the town
 * sub-interface. UpdateContent polls the close button's OnClick each frame and calls Hide, which
 * undoes each step of Show.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OpenSea
{
    //A class for window "Prison"
    static class WindowPrison
    {
        static Sprite windowImage;//prison-image
        static Button closeButton;//button for closing the window
        static StringSprite notAvailable;
        /// <summary>
        /// Every part is created hidden; the close button is hidden right after construction to
        /// remove the click handler that a new Button subscribes.
        /// </summary>
        static WindowPrison()
        {
            windowImage = new Sprite(250,
                                     180,
                                     "Sprites/interface/windowsBg/prison", 0.08f);
            windowImage.Hide();
            closeButton = new Button("Sprites/interface/buttons/window/x",
            "Sprites/interface/buttons/window/x", 630, windowImage.Y + 50, Constants.ButtonID.closeButton);

            closeButton.Hide();

            notAvailable = new StringSprite(windowImage.X + 120, windowImage.Y + 200, "Not available in this version", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_2);
            notAvailable.Hide();
        }

        public static void RegisterEvents()
        {
            Engine.GameUpdated += UpdateContent;
        }

        public static void KillEvents()
        {
            Engine.GameUpdated -= UpdateContent;
        }

        private static void UpdateContent()
        {
            //If close button on click
            if (closeButton.OnClick)
            {
                // Hide also unsubscribes this method, so it stops running once the window closes.
                Hide();
            }
        }

        public static void Show()
        {
            RegisterEvents();
            MainDatabase.InterfaceStatus.windowPrisonActive = true;
            // The town sub-interface stays frozen until Hide clears this flag.
            TownScene.FreezeSubinterface = true;
            closeButton.Show();
            windowImage.Show();
            notAvailable.Show();
        }

        public static void Hide()
        {
            KillEvents();
            MainDatabase.InterfaceStatus.windowPrisonActive = false;
            TownScene.FreezeSubinterface = false;
            closeButton.Hide();
            windowImage.Hide();
            notAvailable.Hide();
        }
    }
}
