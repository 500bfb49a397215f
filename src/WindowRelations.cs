/*
 * Slides a relations panel up from the bottom of the screen and back down, carrying a close
 * button, a column of nation names and a column of relation values. The static constructor builds
 * every sprite hidden. OpenAnimated sets windowMode to APPEARING and calls Show, which subscribes
 * UpdateContent to Engine.GameUpdated, copies the current relations into the value column and
 * shows everything. Each update then moves the background 7 pixels up, waits for the close button,
 * or moves it 7 pixels down until Hide unsubscribes and parks it. DrawContent re-anchors the
 * button and every text row to the background after each step.
 */
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    /// <summary>
    /// A relations window that slides up from the bottom of the screen, shows the player's
    /// relation with France, England, Spain and Holland, and slides back down on close.
    /// </summary>
    static class WindowRelations
    {
        static Sprite windowImage;
        static Button closeButton;

        /// <summary>
        /// Holds one of the Constants.WindowMode states IDLE, APPEARING, OPENED or CLOSING, and
        /// UpdateContent does nothing while it is IDLE.
        /// </summary>
        static byte windowMode;

        static StringSprite franceText;
        static StringSprite englandText;
        static StringSprite spainText;
        static StringSprite hollandText;

        static StringSprite france;
        static StringSprite england;
        static StringSprite spain;
        static StringSprite holland;

        static WindowRelations()
        {
            windowMode = OpenSea.Constants.WindowMode.IDLE;

            // Starts at Y 650 like the cargo window; Hide parks it at gameHeight afterwards.
            windowImage = new Sprite(250, 650, "Sprites/interface/windowsBg/relations", 0.07f);
            windowImage.Hide();

            // DrawContent moves the button to windowImage.Y plus 50 before it is seen.
            closeButton = new Button("Sprites/interface/buttons/window/x",
                "Sprites/interface/buttons/window/x",
                                630, 999, Constants.ButtonID.closeButton);
            closeButton.Hide();

            // Every text sprite starts at X 0 and the background's starting Y, and DrawContent
            // sets its real place before it is first drawn.
            franceText = new StringSprite(0, windowImage.Y, "France",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            franceText.Hide();
            englandText = new StringSprite(0, windowImage.Y, "England",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            englandText.Hide();
            spainText = new StringSprite(0, windowImage.Y, "Spain",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            spainText.Hide();
            hollandText = new StringSprite(0, windowImage.Y, "Holland",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            hollandText.Hide();

            // The relations are read here once; RefreshData rewrites them on every Show.
            france = new StringSprite(0, windowImage.Y, MainDatabase.Relations.France,
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            france.Hide();
            england = new StringSprite(0, windowImage.Y, MainDatabase.Relations.England,
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            england.Hide();
            spain = new StringSprite(0, windowImage.Y, MainDatabase.Relations.Spain,
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            spain.Hide();
            holland = new StringSprite(0, windowImage.Y, MainDatabase.Relations.Holland,
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            holland.Hide();
        }

        /// <summary>
        /// Show adds UpdateContent once per open and Hide takes it off, as in the cargo window.
        /// </summary>
        public static void RegisterEvents()
        {
            // C# delegates allow duplicate subscriptions, so a second call before KillEvents would
            // run UpdateContent twice per update and double the slide speed.
            Engine.GameUpdated += new Engine.DelegateGameUpdated(UpdateContent);
        }

        public static void KillEvents()
        {
            // A new delegate for the same static method compares equal to the subscribed one, so
            // this removes one subscription, and it does nothing if none is there.
            Engine.GameUpdated -= new Engine.DelegateGameUpdated(UpdateContent);
        }

        static void UpdateContent()
        {
            if (windowMode != OpenSea.Constants.WindowMode.IDLE)
            {
                if (windowMode == OpenSea.Constants.WindowMode.APPEARING)
                {
                    // Starting from 650, the check first passes after 68 updates, at 174, so the
                    // open window rests 6 pixels above the 180 threshold.
                    windowImage.Y -= 7;

                    if (windowImage.Y <= 180)
                        windowMode = OpenSea.Constants.WindowMode.OPENED;
                    DrawContent();
                }
                else if (windowMode == OpenSea.Constants.WindowMode.CLOSING)
                {
                    // From the resting Y the window moves down until it is strictly below
                    // gameHeight, and only then does Hide run.
                    windowImage.Y += 7;

                    // Hide also takes UpdateContent off GameUpdated once the window is below the
                    // bottom edge.
                    if (windowImage.Y > OpenSea.Constants.ContentConsts.gameHeight)
                    {
                        Hide();
                        windowMode = OpenSea.Constants.WindowMode.IDLE;
                    }
                    DrawContent();
                }
                else if (windowMode == OpenSea.Constants.WindowMode.OPENED)
                {
                    // The button is read only in OPENED, so a click during the upward slide does
                    // not close the window.
                    if (closeButton.OnClick)
                    {
                        windowMode = OpenSea.Constants.WindowMode.CLOSING;
                    }
                    DrawContent();
                }
            }
        }

        /// <summary>
        /// Nation names form the left column and relations the right one; every row moves with
        /// windowImage.Y.
        /// </summary>
        static void DrawContent()
        {
            // Only Y follows the background, and X stays at the 630 given in the constructor.
            closeButton.ButtonImage.Y = windowImage.Y + 50;

            // With the background at X 250 and resting at Y 174, names sit at X 350 and values at
            // X 530, and the rows run from Y 294 to 444 in steps of 50.
            franceText.X = windowImage.X + 100;
            franceText.Y = windowImage.Y + 120;

            englandText.X = windowImage.X + 100;
            englandText.Y = windowImage.Y + 170;

            spainText.X = windowImage.X + 100;
            spainText.Y = windowImage.Y + 220;

            hollandText.X = windowImage.X + 100;
            hollandText.Y = windowImage.Y + 270;

            france.X = windowImage.X + 280;
            france.Y = windowImage.Y + 120;

            england.X = windowImage.X + 280;
            england.Y = windowImage.Y + 170;

            spain.X = windowImage.X + 280;
            spain.Y = windowImage.Y + 220;

            holland.X = windowImage.X + 280;
            holland.Y = windowImage.Y + 270;
        }

        /// <summary>
        /// The slide starts at the Y left by the last Hide, or 650 the first time.
        /// </summary>
        public static void OpenAnimated()
        {
            // The mode is set first, so the first update after Show starts the upward slide.
            windowMode = OpenSea.Constants.WindowMode.APPEARING;

            Show();
        }

        static void Show()
        {
            RegisterEvents();
            // Values are copied once per open, so a relation that changes while the window is up
            // is not shown until the next open.
            RefreshData();

            // Show sets these two flags and Hide clears them, so they stay set through the slide
            // in, the open time and the slide out.
            MainDatabase.InterfaceStatus.windowRelationsActive = true;
            TownScene.FreezeSubinterface = true;

            closeButton.Show();
            windowImage.Show();

            franceText.Show();
            englandText.Show();
            spainText.Show();
            hollandText.Show();

            france.Show();
            england.Show();
            spain.Show();
            holland.Show();

            // Places every sprite at the background's current Y before the first frame, so nothing
            // appears at its constructor position.
            DrawContent();
        }

        public static void Hide()
        {
            // Hide is public and works from any mode, ending the window at once wherever the slide
            // was.
            KillEvents();

            MainDatabase.InterfaceStatus.windowRelationsActive = false;
            TownScene.FreezeSubinterface = false;

            closeButton.Hide();
            windowImage.Hide();

            franceText.Hide();
            englandText.Hide();
            spainText.Hide();
            hollandText.Hide();

            france.Hide();
            england.Hide();
            spain.Hide();
            holland.Hide();

            // Parking the background at gameHeight makes the next OpenAnimated slide in from the
            // bottom edge instead of from 650.
            windowImage.Y = Constants.ContentConsts.gameHeight;
            windowMode = OpenSea.Constants.WindowMode.IDLE;
        }

        static void RefreshData()
        {
            // Relation values are assigned straight as sprite text, the same values the
            // constructor passed when it built these sprites.
            france.Text = MainDatabase.Relations.France;
            england.Text = MainDatabase.Relations.England;
            spain.Text = MainDatabase.Relations.Spain;
            holland.Text = MainDatabase.Relations.Holland;
        }
    }
}
