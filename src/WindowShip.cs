/*
 * Shows the player's ship figures in a window that slides in from below. OpenAnimated sets the
 * mode and calls Show, which subscribes UpdateContent, refreshes the texts from
 * MainDatabase.PlayerShip and freezes the town's hover handling. While subscribed, UpdateContent
 * moves windowImage 7 pixels per update and DrawContent re-places every label, value and icon
 * relative to it, so the whole group moves together. Hide, reached when the slide-down passes the
 * bottom of the screen, unsubscribes, unfreezes the town and parks the window at gameHeight for
 * the next opening.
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
    /// <summary>
    /// Static window that slides up from below the screen to show the player's ship figures.
    /// windowMode drives it: APPEARING sliding up, OPENED waiting for the close button, CLOSING
    /// sliding down, IDLE hidden.
    /// </summary>
    static class WindowShip
    {
        static Sprite windowImage;
        static Button closeButton;

        static StringSprite crew;
        static StringSprite health;
        static StringSprite cargo;
        static StringSprite cannons;

        static StringSprite crewText;
        static StringSprite healthText;
        static StringSprite cargoText;
        static StringSprite cannonsText;

        static StringSprite shipType;

        static Sprite shipIcon;

        /// <summary>
        /// Holds one of the Constants.WindowMode values; only UpdateContent, OpenAnimated and Hide
        /// change it.
        /// </summary>
        static byte windowMode;

        static WindowShip()
        {
            // Starts IDLE so UpdateContent does nothing until OpenAnimated sets APPEARING.
            windowMode = OpenSea.Constants.WindowMode.IDLE;

            // Starts at 650; after the first Hide the starting Y is gameHeight instead.
            windowImage = new Sprite(250, 650, "Sprites/interface/windowsBg/ship", 0.07f);
            windowImage.Hide();

            // The Y of 999 is replaced by DrawContent, which keeps the button 50 pixels below the
            // window top.
            closeButton = new Button("Sprites/interface/buttons/window/x", "Sprites/interface/buttons/window/x", 630,
                999, Constants.ButtonID.closeButton);
            closeButton.Hide();

            // The value and label texts are created at X 0 and the window's Y; DrawContent gives
            // them their real positions before they are first shown.
            crew = new StringSprite(0, windowImage.Y, (MainDatabase.PlayerShip.currentCrew).ToString() + " / " + (MainDatabase.PlayerShip.maxCrew).ToString(), Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_2);
            crew.Hide();
            health = new StringSprite(0, windowImage.Y, (PlayerShip.Health).ToString() + " / " + (MainDatabase.PlayerShip.maxHealth).ToString(), Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_2);
            health.Hide();
            cargo = new StringSprite(0, windowImage.Y, (MainDatabase.PlayerShip.currentCargo).ToString() + " / " + (MainDatabase.PlayerShip.maxCargo).ToString(), Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_2);
            cargo.Hide();
            cannons = new StringSprite(0, windowImage.Y, (MainDatabase.PlayerShip.cannonsPower).ToString(), Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_2);
            cannons.Hide();

            crewText = new StringSprite(0, windowImage.Y, "Crew", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_2);
            crewText.Hide();
            healthText = new StringSprite(0, windowImage.Y, "Health", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_2);
            healthText.Hide();
            cargoText = new StringSprite(0, windowImage.Y, "Cargo", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_2);
            cargoText.Hide();
            cannonsText = new StringSprite(0, windowImage.Y, "Cannons power", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_2);
            cannonsText.Hide();

            shipType = new StringSprite(0, windowImage.Y, MainDatabase.PlayerShip.shipType, Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), Constants.InterfaceConsts.colorInfo_1);
            shipType.Hide();

            shipIcon = new Sprite(0, windowImage.Y, "Sprites/interface/ships/billander", 0.06f);
            shipIcon.Hide();
        }

        public static void RegisterEvents()
        {
            Engine.GameUpdated += UpdateContent;
        }

        public static void KillEvents()
        {
            Engine.GameUpdated -= UpdateContent;
        }

        /// <summary>
        /// Runs once per frame while subscribed. IDLE skips all work, so a stale subscription is
        /// harmless but wasted.
        /// </summary>
        static void UpdateContent()
        {
            if (windowMode != OpenSea.Constants.WindowMode.IDLE)
            {
                if (windowMode == OpenSea.Constants.WindowMode.APPEARING)
                {
                    // From the constructor's 650 this takes 68 steps: step 67 reaches 181, still
                    // above 180, and step 68 reaches 174, so the window comes to rest at 174, not
                    // exactly 180.
                    windowImage.Y -= 7;
                    if (windowImage.Y <= 180)
                    {
                        windowMode = OpenSea.Constants.WindowMode.OPENED;
                    }
                    DrawContent();
                }
                else if (windowMode == OpenSea.Constants.WindowMode.CLOSING)
                {
                    windowImage.Y += 7;
                    // Must pass the screen height, not just reach it, before Hide; Hide then snaps
                    // Y back to gameHeight.
                    if (windowImage.Y > Constants.ContentConsts.gameHeight)
                    {
                        Hide();
                        // Hide already sets IDLE; this repeats it.
                        windowMode = OpenSea.Constants.WindowMode.IDLE;
                    }
                    DrawContent();
                }
                else if (windowMode == OpenSea.Constants.WindowMode.OPENED)
                {
                    // A click only starts the slide-down; the window stays interactive-blocking
                    // until CLOSING finishes.
                    if (closeButton.OnClick == true)
                    {
                        windowMode = OpenSea.Constants.WindowMode.CLOSING;
                    }
                    DrawContent();
                }
            }
        }

        /// <summary>
        /// Called on every update while the window is not IDLE and once by Show, so any element
        /// added to the window needs its position set here to follow the slide.
        /// </summary>
        static void DrawContent()
        {
            closeButton.ButtonImage.Y = windowImage.Y + 50;

            // Values are centred on windowImage.X + 355 by subtracting half the measured width.
            // The cast comes before the division, so a width of 41.6 becomes 41 and then 20,
            // placing the text at X + 335.
            crew.X = windowImage.X + 325 + 30 - (int)crew.Font.MeasureString(crew.Text).X / 2;
            crew.Y = windowImage.Y + 145;

            health.X = windowImage.X + 325 + 30 - (int)health.Font.MeasureString(health.Text).X / 2;
            health.Y = windowImage.Y + 187;

            cargo.X = windowImage.X + 325 + 30 - (int)cargo.Font.MeasureString(cargo.Text).X / 2;
            cargo.Y = windowImage.Y + 232;

            cannons.X = windowImage.X + 325 + 30 - (int)cannons.Font.MeasureString(cannons.Text).X / 2;
            cannons.Y = windowImage.Y + 275;

            // Labels are left-aligned at X + 220 on the same rows as their values.
            crewText.X = windowImage.X + 220;
            crewText.Y = windowImage.Y + 145;

            healthText.X = windowImage.X + 220;
            healthText.Y = windowImage.Y + 187;

            cargoText.X = windowImage.X + 220;
            cargoText.Y = windowImage.Y + 232;

            cannonsText.X = windowImage.X + 220;
            cannonsText.Y = windowImage.Y + 275;

            // Centred on the fixed screen X 368, not on windowImage.X, so this line only moves
            // vertically with the window.
            shipType.X = 368 - (int)shipType.Font.MeasureString(shipType.Text).X / 2;
            shipType.Y = windowImage.Y + 277;

            // Only the "Billander" case places the icon; any other shipType leaves it wherever it
            // last was.
            switch (MainDatabase.PlayerShip.shipType)
            {
                case "Billander":
                    shipIcon.X = windowImage.X + 75;
                    shipIcon.Y = windowImage.Y + 158;
                    break;
            }
        }

        /// <summary>
        /// Public entry point; setting APPEARING before Show makes the first update begin sliding up.
        /// </summary>
        public static void OpenAnimated()
        {
            windowMode = OpenSea.Constants.WindowMode.APPEARING;

            Show();
        }

        static void Show()
        {
            // Subscribing first means the very next GameUpdated already advances the slide set by
            // OpenAnimated.
            RegisterEvents();

            MainDatabase.PlayerShip.CalculateCurrentCargo();
            RefreshData();

            MainDatabase.InterfaceStatus.windowShipActive = true;
            // Freezes the town so its hover labels and building clicks stay off while the ship
            // window is up.
            TownScene.FreezeSubinterface = true;

            closeButton.Show();
            windowImage.Show();

            crew.Show();
            health.Show();
            cargo.Show();
            cannons.Show();

            crewText.Show();
            healthText.Show();
            cargoText.Show();
            cannonsText.Show();

            shipType.Show();

            shipIcon.Show();

            // Positions everything at once so nothing is drawn at its constructor X of 0 before
            // the first update.
            DrawContent();
        }

        /// <summary>
        /// Calling this directly skips the slide-down and closes the window at once.
        /// </summary>
        public static void Hide()
        {
            KillEvents();

            MainDatabase.InterfaceStatus.windowShipActive = false;
            TownScene.FreezeSubinterface = false;

            closeButton.Hide();
            windowImage.Hide();

            crewText.Hide();
            healthText.Hide();
            cargoText.Hide();
            cannonsText.Hide();

            crew.Hide();
            health.Hide();
            cargo.Hide();
            cannons.Hide();

            shipType.Hide();

            shipIcon.Hide();

            // Parking at gameHeight gives the next APPEARING slide its start point.
            windowImage.Y = Constants.ContentConsts.gameHeight;
            windowMode = OpenSea.Constants.WindowMode.IDLE;
        }

        /// <summary>
        /// Recalculates cargo itself, so callers can refresh without calling CalculateCurrentCargo
        /// first.
        /// </summary>
        public static void RefreshData()
        {
            MainDatabase.PlayerShip.CalculateCurrentCargo();

            // Texts are rebuilt from MainDatabase.PlayerShip on each call; values changed
            // elsewhere only appear after another RefreshData or Show.
            crew.Text = (MainDatabase.PlayerShip.currentCrew).ToString() + " / " + (MainDatabase.PlayerShip.maxCrew).ToString();
            health.Text = (PlayerShip.Health).ToString() + " / " + (MainDatabase.PlayerShip.maxHealth).ToString();
            cargo.Text = (MainDatabase.PlayerShip.currentCargo).ToString() + " / " + (MainDatabase.PlayerShip.maxCargo).ToString();
            cannons.Text = (MainDatabase.PlayerShip.cannonsPower).ToString();
            shipType.Text = MainDatabase.PlayerShip.shipType;
            shipIcon.AssetName = "Sprites/interface/ships/billander";
        }
    }
}
