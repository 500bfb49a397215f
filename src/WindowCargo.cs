/*
 * Shows a cargo window that slides up from the bottom of the screen, lists eight cargo quantities
 * in kilograms and slides back down when its close button is clicked. Show registers UpdateContent
 * on Engine.GameUpdated and Hide removes it, so the window's state machine runs only while the
 * window is shown. UpdateContent moves the background by 7 pixels per update according to
 * windowMode. DrawContent then places the close button and labels relative to the background's Y,
 * so they move with it. Label texts are read from MainDatabase.CargoGoods when the window is
 * shown.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace OpenSea
{
    /// <summary>
    /// Its static constructor loads Font2 through ContentConsts.theContentManager, so that manager
    /// must be set before this class is first used.
    /// </summary>
    static class WindowCargo
    {
        /// <summary>
        /// Its Y drives the animation and the position of every other element; Hide parks it at
        /// gameHeight.
        /// </summary>
        static Sprite windowImage;
        static Button closeButton;

        /// <summary>
        /// Checked against WindowMode constants; UpdateContent does nothing while it equals IDLE.
        /// </summary>
        static byte windowMode;

        /// <summary>
        /// Label for one cargo good; DrawContent replaces the X and Y given in the constructor.
        /// </summary>
        static StringSprite rumQuantity;

        static StringSprite tobaccoQuantity;

        static StringSprite beefQuantity;

        static StringSprite coconutQuantity;

        static StringSprite bricksQuantity;

        static StringSprite fruitsQuantity;

        static StringSprite boardingWeaponsQuantity;

        static StringSprite cannonWeaponsQuantity;


        /// <summary>
        /// windowImage starts hidden at Y 650, and closeButton's Y of 999 is overwritten by
        /// DrawContent.
        /// </summary>
        static WindowCargo()
        {
            windowMode = OpenSea.Constants.WindowMode.IDLE;

            windowImage = new Sprite(250, 650, "Sprites/interface/windowsBg/cargo", 0.07f);
            
            windowImage.Hide();
            closeButton = new Button("Sprites/interface/buttons/window/x",
                "Sprites/interface/buttons/window/x",
                                630, 999, Constants.ButtonID.closeButton);

            closeButton.Hide();

            // Each label loads Font2 again; ContentManager returns its cached font for a repeated
            // asset name.
            rumQuantity = new StringSprite(0, windowImage.Y,
                                    MainDatabase.CargoGoods.rumQuantity.ToString() + " kg",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            rumQuantity.Hide();

            tobaccoQuantity = new StringSprite(0, windowImage.Y,
                                    MainDatabase.CargoGoods.tobaccoQuantity.ToString() + " kg",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            tobaccoQuantity.Hide();

            beefQuantity = new StringSprite(0, windowImage.Y,
                                    MainDatabase.CargoGoods.beefQuantity.ToString() + " kg",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            beefQuantity.Hide();

            coconutQuantity = new StringSprite(0, windowImage.Y,
                                    MainDatabase.CargoGoods.coconutQuantity.ToString() + " kg",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            coconutQuantity.Hide();

            bricksQuantity = new StringSprite(0, windowImage.Y,
                                    MainDatabase.CargoGoods.bricksQuantity.ToString() + " kg",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            bricksQuantity.Hide();

            fruitsQuantity = new StringSprite(0, windowImage.Y,
                                    MainDatabase.CargoGoods.fruitsQuantity.ToString() + " kg",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            fruitsQuantity.Hide();

            // The boarding label shows weaponsQuantity, and the cannon label below shows
            // cannonballsQuantity.
            boardingWeaponsQuantity = new StringSprite(0, windowImage.Y,
                                    MainDatabase.CargoGoods.weaponsQuantity.ToString() + " kg",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            boardingWeaponsQuantity.Hide();

            cannonWeaponsQuantity = new StringSprite(0, windowImage.Y,
                                    MainDatabase.CargoGoods.cannonballsQuantity.ToString() + " kg",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            cannonWeaponsQuantity.Hide();
        }

        /// <summary>
        /// Each call adds another UpdateContent handler. Two Show calls without a Hide make it run
        /// twice per update, and one KillEvents then removes only one of them.
        /// </summary>
        public static void RegisterEvents()
        {
            Engine.GameUpdated += new Engine.DelegateGameUpdated(UpdateContent);
        }

        public static void KillEvents()
        {
            // A new delegate for the same static method compares equal, so this removes one
            // earlier registration.
            Engine.GameUpdated -= new Engine.DelegateGameUpdated(UpdateContent);
        }

        /// <summary>
        /// Runs once per update while registered and does nothing in IDLE. Every active state ends
        /// with DrawContent, so the labels follow each change of Y.
        /// </summary>
        static void UpdateContent()
        {
            if (windowMode != OpenSea.Constants.WindowMode.IDLE)
            {
                if (windowMode == OpenSea.Constants.WindowMode.APPEARING)
                {
                    // Starting from Y 731, the window is at 185 after 78 steps and at 178 after
                    // 79, so it stops at 178, the first value at or below 180.
                    windowImage.Y -= 7;

                    if (windowImage.Y <= 180)
                        windowMode = OpenSea.Constants.WindowMode.OPENED;
                    DrawContent();
                }
                else if (windowMode == OpenSea.Constants.WindowMode.CLOSING)
                {
                    windowImage.Y += 7;

                    // The test is strictly greater, so with gameHeight 731 the window must reach
                    // 732 or more before it is hidden.
                    if (windowImage.Y > OpenSea.Constants.ContentConsts.gameHeight)
                    {
                        // Hide also resets Y to gameHeight, sets IDLE and unregisters this
                        // handler; the DrawContent that follows only repositions hidden sprites.
                        Hide();
                        windowMode = OpenSea.Constants.WindowMode.IDLE;
                    }
                    DrawContent();
                }
                else if (windowMode == OpenSea.Constants.WindowMode.OPENED)
                {
                    // The click is checked only while OPENED, so clicks during the slide-in or
                    // slide-out are ignored.
                    if (closeButton.OnClick)
                    {
                        windowMode = OpenSea.Constants.WindowMode.CLOSING;
                    }
                    DrawContent();
                }
            }
        }

        /// <summary>
        /// Centers each label on a fixed column X. The (int) cast applies to the measured width
        /// before the division, so a text 61.4 pixels wide becomes 61, halves to 30, and the rum
        /// label lands at 337 - 30 = 307. Y offsets of 204 and 307 from the window top give two
        /// rows.
        /// </summary>
        static void DrawContent()
        {
            // Keeps the close button 50 pixels below the window's top edge.
            closeButton.ButtonImage.Y = windowImage.Y + 50;

            rumQuantity.X = 337 - (int)rumQuantity.Font.MeasureString(rumQuantity.Text).X / 2;
            rumQuantity.Y = 204 + windowImage.Y;


            tobaccoQuantity.X = 431 - (int)tobaccoQuantity.Font.MeasureString(tobaccoQuantity.Text).X / 2;
            tobaccoQuantity.Y = 204 + windowImage.Y;


            beefQuantity.X = 521 - (int)beefQuantity.Font.MeasureString(beefQuantity.Text).X / 2;
            beefQuantity.Y = 204 + windowImage.Y;


            coconutQuantity.X = 615 - (int)coconutQuantity.Font.MeasureString(coconutQuantity.Text).X / 2;
            coconutQuantity.Y = 204 + windowImage.Y;


            bricksQuantity.X = 337 - (int)bricksQuantity.Font.MeasureString(bricksQuantity.Text).X / 2;
            bricksQuantity.Y = 307 + windowImage.Y;


            fruitsQuantity.X = 431 - (int)fruitsQuantity.Font.MeasureString(fruitsQuantity.Text).X / 2;
            fruitsQuantity.Y = 307 + windowImage.Y;


            // The second row places cannonballs before boarding weapons, the reverse of the field
            // order.
            cannonWeaponsQuantity.X = 520 - (int)cannonWeaponsQuantity.Font.MeasureString(cannonWeaponsQuantity.Text).X / 2;
            cannonWeaponsQuantity.Y = 307 + windowImage.Y;


            boardingWeaponsQuantity.X = 617 - (int)boardingWeaponsQuantity.Font.MeasureString(boardingWeaponsQuantity.Text).X / 2;
            boardingWeaponsQuantity.Y = 307 + windowImage.Y;
        }

        /// <summary>
        /// APPEARING is set before Show, so the first UpdateContent call starts the slide at once.
        /// </summary>
        public static void OpenAnimated()
        {
            windowMode = OpenSea.Constants.WindowMode.APPEARING;

            Show();
        }

        /// <summary>
        /// Show alone does not change windowMode: from IDLE the window appears at its current Y,
        /// and it neither moves nor reacts to the close button.
        /// </summary>
        public static void Show()
        {
            RegisterEvents();
            // Cargo is recalculated before RefreshData reads the quantities into the labels.
            MainDatabase.PlayerShip.CalculateCurrentCargo();
            RefreshData();

            MainDatabase.InterfaceStatus.windowCargoActive = true;
            // FreezeSubinterface stays true until Hide clears it.
            TownScene.FreezeSubinterface = true;

            closeButton.Show();
            windowImage.Show();

            rumQuantity.Show();

            tobaccoQuantity.Show();

            beefQuantity.Show();

            coconutQuantity.Show();

            bricksQuantity.Show();

            fruitsQuantity.Show();

            boardingWeaponsQuantity.Show();

            cannonWeaponsQuantity.Show();

            // Places the labels now instead of waiting for the next UpdateContent.
            DrawContent();
        }

        public static void Hide()
        {
            KillEvents();

            MainDatabase.InterfaceStatus.windowCargoActive = false;
            TownScene.FreezeSubinterface = false;

            closeButton.Hide();
            windowImage.Hide();

            rumQuantity.Hide();

            tobaccoQuantity.Hide();

            beefQuantity.Hide();

            coconutQuantity.Hide();

            bricksQuantity.Hide();

            fruitsQuantity.Hide();

            boardingWeaponsQuantity.Hide();

            cannonWeaponsQuantity.Hide();

            // Parks the background at the bottom edge, so the next OpenAnimated slides in from
            // there.
            windowImage.Y = Constants.ContentConsts.gameHeight;
            windowMode = OpenSea.Constants.WindowMode.IDLE;
        }

        /// <summary>
        /// Texts are rebuilt only here, called from Show, so the quantities on screen change only
        /// when the window is shown again.
        /// </summary>
        static void RefreshData()
        {
            rumQuantity.Text = MainDatabase.CargoGoods.rumQuantity.ToString() + " kg";

            tobaccoQuantity.Text = MainDatabase.CargoGoods.tobaccoQuantity.ToString() + " kg";

            beefQuantity.Text = MainDatabase.CargoGoods.beefQuantity.ToString() + " kg";

            coconutQuantity.Text = MainDatabase.CargoGoods.coconutQuantity.ToString() + " kg";

            bricksQuantity.Text = MainDatabase.CargoGoods.bricksQuantity.ToString() + " kg";

            fruitsQuantity.Text = MainDatabase.CargoGoods.fruitsQuantity.ToString() + " kg";

            boardingWeaponsQuantity.Text = MainDatabase.CargoGoods.weaponsQuantity.ToString() + " kg";

            cannonWeaponsQuantity.Text = MainDatabase.CargoGoods.cannonballsQuantity.ToString() + " kg";
        }
    }
}
