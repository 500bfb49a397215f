/*
 * Runs the colony town screen: one set of building, flag, wave and background sprites serves both
 * colonies, and each colony change fills in their assets, positions and hover-label anchors. A
 * colony change starts a fade and subscribes a wait handler that polls FadeScene.Faded each frame,
 * rebuilds the scene once the fade is done, then unsubscribes itself. A per-frame handler hooked
 * in the static constructor moves the waves and, unless the subinterface is frozen or access is
 * blocked, shows a label over the hovered building and opens its window on click. Windows such as
 * WindowChurch freeze the subinterface while open.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OpenSea
{
    class TownScene
    {
        static Sprite townBg;

        static AnimatedSprite nationFlag1;
        static AnimatedSprite nationFlag2;

        static Sprite waves;

        static Sprite bank;
        static Sprite church;
        static Sprite cityHall;
        static Sprite decoration;
        static Sprite prison;
        static Sprite shipyard;
        static Sprite store;
        static Sprite tavern;

        /// <summary>
        /// One shared hover label for all buildings; its asset and position are swapped to
        /// whichever building the cursor is over.
        /// </summary>
        static Sprite splashBox;

        /// <summary>
        /// While true, Engine_GameUpdated skips all hover and click handling; set by Hide and by
        /// open windows, cleared by Show and when those windows close.
        /// </summary>
        static bool freezeSubinterface;

        /// <summary>
        /// Per-colony anchor points for the hover label, written by the colony fade-wait handlers
        /// and read on hover.
        /// </summary>
        static int bankSplashBoxX;
        static int bankSplashBoxY;

        static int churchSplashBoxX;
        static int churchSplashBoxY;

        static int cityHallSplashBoxX;
        static int cityHallSplashBoxY;

        static int prisonSplashBoxX;
        static int prisonSplashBoxY;

        static int shipyardSplashBoxX;
        static int shipyardSplashBoxY;

        static int storeSplashBoxX;
        static int storeSplashBoxY;

        static int tavernSplashBoxX;
        static int tavernSplashBoxY;

        /// <summary>
        /// Accumulates frame time for UpdateWaves; one pixel step happens each time it exceeds
        /// waveInterval, after which it restarts at 0.
        /// </summary>
        static float waveTimer;
        static float waveInterval;

        /// <summary>
        /// Set from outside through NoAccess; cleared on any frame the left button is up, so it
        /// blocks hover and clicks only while that button stays held.
        /// </summary>
        static bool noAccess;

        /// <summary>
        /// Current wave Y, kept apart from waves.Y; the bounds 500 and 530 in UpdateWaves are
        /// compared against this value.
        /// </summary>
        static short waveHeight;

        public static bool FreezeSubinterface
        {
            get { return freezeSubinterface; }
            set { freezeSubinterface = value; }
        }

        public static bool NoAccess
        {
            get { return noAccess; }
            set { noAccess = value; }
        }

        /// <summary>
        /// Runs on first use of TownScene. Engine_GameUpdated is subscribed here once and nothing
        /// in this class removes it, so it runs every frame from then on, even while the town is
        /// hidden.
        /// </summary>
        static TownScene()
        {
            townBg = new Sprite(0.11f);

            bank = new Sprite(0.1f);
            church = new Sprite(0.1f);
            cityHall = new Sprite(0.1f);
            decoration = new Sprite(0.1f);
            prison = new Sprite(0.1f);
            shipyard = new Sprite(0.1f);
            store = new Sprite(0.1f);
            tavern = new Sprite(0.1f);

            nationFlag1 = new AnimatedSprite(0.09f, 1);
            nationFlag2 = new AnimatedSprite(0.09f, 1);

            waves = new Sprite(0.1f);

            splashBox = new Sprite(0.07f);
            noAccess = false;
            // The label starts hidden and appears only when the cursor rests on a building.
            splashBox.Hide();

            waveTimer = 0f;
            waveInterval = 19f;

            freezeSubinterface = false;

            waveHeight = 500;

            Engine.GameUpdated += Engine_GameUpdated;
        }

        /// <summary>
        /// Bobs the wave sprite between Y 500 and 530, one pixel per interval. Direction flips only
        /// at exactly 500 or 530, so the height must start on a value reached by single steps.
        /// It moves the waves of both colonies.
        /// </summary>
        private static void UpdateWaves()
        {
            waveTimer += Constants.ContentConsts.gameTimeMilliseconds;
            // If each frame adds 16.7, the timer reads 16.7 then 33.4; the second frame passes 19,
            // steps one pixel and resets to 0, dropping the extra 14.4, so the waves move on every
            // second frame.
            if (waveTimer > waveInterval)
            {
                if (waveHeight == 500)
                {
                    // Between the bounds the direction stays whatever
                    // MainDatabase.Waves.beachDirection already holds.
                    MainDatabase.Waves.beachDirection = Constants.Waves.beachUp;
                }
                else if (waveHeight == 530)
                {
                    MainDatabase.Waves.beachDirection = Constants.Waves.beachDown;
                }

                switch (MainDatabase.Waves.beachDirection)
                {
                    case Constants.Waves.beachDown:
                        waveHeight--;
                        waves.Y = waveHeight;
                        break;

                    case Constants.Waves.beachUp:
                        waveHeight++;
                        waves.Y = waveHeight;
                        break;
                }
                waveTimer = 0f;
            }
        }
        public static void ChangeSceneToSantoDomingo()
        {
            MainDatabase.InterfaceStatus.placement = 0;
            FadeScene.Fade();

            // Each call adds another subscription and each completed wait removes only one, so two
            // calls before the fade ends can run the setup twice.
            Engine.GameUpdated += SantoDomingoFadeWait;
        }

        private static void SantoDomingoFadeWait()
        {
            // Polled every frame until the fade reports done; nothing changes before then.
            if (FadeScene.Faded == true)
            {
                Sound.Resume();

                GameInterface.ChangeToTownMode();

                // The store and tavern updates and ResumePray run before currentColony is
                // switched, so anything they read from it still holds the previous colony; the
                // Port Royal path sets it first.
                MainDatabase.Stores.SantoDomingoStore.Update();
                MainDatabase.Taverns.Update();

                WindowChurch.ResumePray();

                MainDatabase.currentColony = Constants.BasicConsts.Colonies.santoDomingo;

                townBg.AssetName = "Sprites/scenes/santoDomingo";

                // Each building sprite gets a colony-specific asset and screen position; the same
                // objects are overwritten by PortRoyalFadeWait.
                bank.AssetName = "Sprites/scenes/colonyObjects/buildings/bank1";
                bank.X = 530;
                bank.Y = 145;

                church.AssetName = "Sprites/scenes/colonyObjects/buildings/church1";
                church.X = 325;
                church.Y = 225;

                cityHall.AssetName = "Sprites/scenes/colonyObjects/buildings/cityHall1";
                cityHall.X = 591;
                cityHall.Y = 217;

                decoration.AssetName = "Sprites/scenes/colonyObjects/buildings/decoration1";
                decoration.X = 545;
                decoration.Y = 353;

                prison.AssetName = "Sprites/scenes/colonyObjects/buildings/prison1";
                prison.X = 210;
                prison.Y = 210;

                shipyard.AssetName = "Sprites/scenes/colonyObjects/buildings/shipyard1";
                shipyard.X = 250;
                shipyard.Y = 450;

                store.AssetName = "Sprites/scenes/colonyObjects/buildings/store1";
                store.X = 330;
                store.Y = 365;

                tavern.AssetName = "Sprites/scenes/colonyObjects/buildings/tavern1";
                tavern.X = 460;
                tavern.Y = 390;

                nationFlag1.AnimationFolderName = "Sprites/scenes/colonyObjects/spanishFlag/";
                nationFlag1.X = 635;
                nationFlag1.Y = 218;

                nationFlag2.AnimationFolderName = "Sprites/scenes/colonyObjects/spanishFlag/";
                nationFlag2.X = 695;
                nationFlag2.Y = 315;

                waves.AssetName = "Textures/wave";
                waves.X = -5;
                // Resets wave Y, but waveHeight keeps its value, so the next wave step
                // jumps back to the stored height.
                waves.Y = 500;

                WorldMapScene.Hide();

                GameInterface.locationNameBadge.Show();

                // Label anchors for this colony; they stay in effect until the next colony change
                // overwrites them.
                bankSplashBoxX = 529;
                bankSplashBoxY = 180;

                churchSplashBoxX = 330;
                churchSplashBoxY = 170;

                cityHallSplashBoxX = 609;
                cityHallSplashBoxY = 187;

                shipyardSplashBoxX = 220;
                shipyardSplashBoxY = 400;

                storeSplashBoxX = 310;
                storeSplashBoxY = 330;

                tavernSplashBoxX = 447;
                tavernSplashBoxY = 334;

                prisonSplashBoxX = 180;
                prisonSplashBoxY = 150;

                GameInterface.locationNameBadge.AssetName = "Sprites/interface/names/Santo_Domingo";

                // Show runs after every asset and position is set and also clears
                // FreezeSubinterface, which re-enables hover handling.
                Show();

                MainMenuScene.Hide();

                // Unsubscribing here ends the polling, so one call leads to one scene setup.
                Engine.GameUpdated -= SantoDomingoFadeWait;
            }
        }

        /// <summary>
        /// Same two-step change as ChangeSceneToSantoDomingo: fade now, rebuild in
        /// PortRoyalFadeWait once FadeScene.Faded is true.
        /// </summary>
        public static void ChangeSceneToPortRoyal()
        {
            MainDatabase.InterfaceStatus.placement = 0;
            FadeScene.Fade();

            Engine.GameUpdated += PortRoyalFadeWait;
        }

        private static void PortRoyalFadeWait()
        {
            if (FadeScene.Faded == true)
            {
                Sound.Resume();

                GameInterface.ChangeToTownMode();

                MainDatabase.currentColony = Constants.BasicConsts.Colonies.portRoyal;

                MainDatabase.Stores.PortRoyalStore.Update();
                MainDatabase.Taverns.Update();

                WindowChurch.ResumePray();

                // Same sprites as the Santo Domingo layout with different assets and positions;
                // decoration1 and the shipyard position are shared by both colonies.
                townBg.AssetName = "Sprites/scenes/portRoyal";

                bank.AssetName = "Sprites/scenes/colonyObjects/buildings/bank2";
                bank.X = 690;
                bank.Y = 274;

                church.AssetName = "Sprites/scenes/colonyObjects/buildings/church2";
                church.X = 245;
                church.Y = 170;

                cityHall.AssetName = "Sprites/scenes/colonyObjects/buildings/cityHall2";
                cityHall.X = 377;
                cityHall.Y = 200;

                decoration.AssetName = "Sprites/scenes/colonyObjects/buildings/decoration1";
                decoration.X = 420;
                decoration.Y = 435;

                prison.AssetName = "Sprites/scenes/colonyObjects/buildings/prison2";
                prison.X = 74;
                prison.Y = 313;

                shipyard.AssetName = "Sprites/scenes/colonyObjects/buildings/shipyard2";
                shipyard.X = 250;
                shipyard.Y = 450;

                store.AssetName = "Sprites/scenes/colonyObjects/buildings/store2";
                store.X = 550;
                store.Y = 378;

                tavern.AssetName = "Sprites/scenes/colonyObjects/buildings/tavern2";
                tavern.X = 230;
                tavern.Y = 280;

                nationFlag1.AnimationFolderName = "Sprites/scenes/colonyObjects/englishFlag/";
                nationFlag1.X = 372;
                nationFlag1.Y = 238;

                nationFlag2.AnimationFolderName = "Sprites/scenes/colonyObjects/englishFlag/";
                nationFlag2.X = 482;
                nationFlag2.Y = 273;

                waves.AssetName = "Textures/wave2";
                waves.X = -5;
                waves.Y = 500;

                WorldMapScene.Hide();

                GameInterface.locationNameBadge.Show();

                bankSplashBoxX = 700;
                bankSplashBoxY = 325;

                churchSplashBoxX = 235;
                churchSplashBoxY = 130;

                cityHallSplashBoxX = 425;
                cityHallSplashBoxY = 165;

                shipyardSplashBoxX = 240;
                shipyardSplashBoxY = 415;

                storeSplashBoxX = 545;
                storeSplashBoxY = 350;

                tavernSplashBoxX = 253;
                tavernSplashBoxY = 260;

                prisonSplashBoxX = 50;
                prisonSplashBoxY = 278;

                GameInterface.locationNameBadge.AssetName = "Sprites/interface/names/portRoyalBadge";

                Show();

                MainMenuScene.Hide();

                Engine.GameUpdated -= PortRoyalFadeWait;
            }
        }

        /// <summary>
        /// Per-frame town logic. UpdateWaves runs before any check, so the waves keep moving even
        /// while the town is hidden or frozen.
        /// </summary>
        static void Engine_GameUpdated()
        {
            UpdateWaves();

            MouseState mouseState = Mouse.GetState();

            if (mouseState.LeftButton == ButtonState.Released)
            {
                noAccess = false;
            }

            // freezeSubinterface is read once here for the whole block; a window opened by an
            // earlier building in this frame can set it true, which is why the inner checks test
            // it again.
            if (freezeSubinterface == false && noAccess == false)
            {
                // Buildings are tested in a fixed order and each match rewrites the label, so if
                // the cursor is over several at once the last in the order bank, church, city
                // hall, shipyard, store, tavern, prison decides the label.
                if (bank.MouseOver() == true)
                {
                    splashBox.AssetName = "Sprites/scenes/colonyObjects/subinterface/bank";
                    splashBox.X = bankSplashBoxX;
                    splashBox.Y = bankSplashBoxY;

                    // Skips showing once a window opened earlier in this frame has set
                    // FreezeSubinterface.
                    if (splashBox.Visible == false && freezeSubinterface == false)
                    {
                        splashBox.Show();
                    }

                    // The active flag stops a second WindowBank.Show while the bank window is
                    // already open; opening hides the label at once.
                    if (bank.OnClick() == true && MainDatabase.InterfaceStatus.windowBankActive == false)
                    {
                        WindowBank.Show();
                        splashBox.Hide();
                    }
                }

                if (church.MouseOver() == true)
                {
                    splashBox.AssetName = "Sprites/scenes/colonyObjects/subinterface/church";
                    splashBox.X = churchSplashBoxX;
                    splashBox.Y = churchSplashBoxY;

                    if (splashBox.Visible == false && freezeSubinterface == false)
                    {
                        splashBox.Show();
                    }

                    if (church.OnClick() == true && MainDatabase.InterfaceStatus.windowChurchActive == false)
                    {
                        WindowChurch.Show();
                        splashBox.Hide();
                    }
                }

                if (cityHall.MouseOver() == true)
                {
                    splashBox.AssetName = "Sprites/scenes/colonyObjects/subinterface/hall";
                    splashBox.X = cityHallSplashBoxX;
                    splashBox.Y = cityHallSplashBoxY;

                    if (splashBox.Visible == false && freezeSubinterface == false)
                    {
                        splashBox.Show();
                    }

                    if (cityHall.OnClick() == true && MainDatabase.InterfaceStatus.windowGovernorActive == false)
                    {
                        WindowGovernor.Show();
                        splashBox.Hide();
                    }
                }

                if (shipyard.MouseOver() == true)
                {
                    splashBox.AssetName = "Sprites/scenes/colonyObjects/subinterface/shipyard";
                    splashBox.X = shipyardSplashBoxX;
                    splashBox.Y = shipyardSplashBoxY;

                    if (splashBox.Visible == false && freezeSubinterface == false)
                    {
                        splashBox.Show();
                    }

                    if (shipyard.OnClick() == true && MainDatabase.InterfaceStatus.windowShipyardActive == false)
                    {
                        WindowShipyard.Show();
                        splashBox.Hide();
                    }
                }

                if (store.MouseOver() == true)
                {
                    splashBox.AssetName = "Sprites/scenes/colonyObjects/subinterface/store";
                    splashBox.X = storeSplashBoxX;
                    splashBox.Y = storeSplashBoxY;

                    if (splashBox.Visible == false && freezeSubinterface == false)
                    {
                        splashBox.Show();
                    }

                    if (store.OnClick() == true && MainDatabase.InterfaceStatus.windowStoreActive == false)
                    {
                        WindowStore.Show();
                        splashBox.Hide();
                    }
                }

                if (tavern.MouseOver() == true)
                {
                    splashBox.AssetName = "Sprites/scenes/colonyObjects/subinterface/tavern";
                    splashBox.X = tavernSplashBoxX;
                    splashBox.Y = tavernSplashBoxY;

                    if (splashBox.Visible == false && freezeSubinterface == false)
                    {
                        splashBox.Show();
                    }

                    if (tavern.OnClick() == true && MainDatabase.InterfaceStatus.windowTavernActive == false)
                    {
                        WindowTavern.Show();
                        splashBox.Hide();
                    }
                }

                if (prison.MouseOver() == true)
                {
                    splashBox.AssetName = "Sprites/scenes/colonyObjects/subinterface/prison";
                    splashBox.X = prisonSplashBoxX;
                    splashBox.Y = prisonSplashBoxY;

                    if (splashBox.Visible == false && freezeSubinterface == false)
                    {
                        splashBox.Show();
                    }

                    if (prison.OnClick() == true && MainDatabase.InterfaceStatus.windowPrisonActive == false)
                    {
                        WindowPrison.Show();
                        splashBox.Hide();
                    }
                }

                // Clicking the waves leaves for the world map; the freeze test here blocks that
                // when a window that sets FreezeSubinterface opened earlier in this same frame.
                if (waves.OnClick() == true && freezeSubinterface == false)
                {
                    WorldMapScene.ChangeSceneToWorldMap();
                }

                // decoration is not in this list, so hovering it neither shows nor keeps the
                // label.
                if (church.MouseOver() == false && prison.MouseOver() == false && tavern.MouseOver() == false &&
                    store.MouseOver() == false && shipyard.MouseOver() == false && bank.MouseOver() == false &&
                    cityHall.MouseOver() == false)
                {
                    if (splashBox.Visible == true)
                    {
                        splashBox.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Makes every scene sprite visible and unfreezes hover handling; the label stays hidden
        /// until the cursor finds a building.
        /// </summary>
        public static void Show()
        {
            bank.Show();
            church.Show();
            cityHall.Show();
            decoration.Show();
            prison.Show();
            shipyard.Show();
            store.Show();
            tavern.Show();

            nationFlag1.Show();
            nationFlag2.Show();

            waves.Show();

            townBg.Show();

            freezeSubinterface = false;
        }

        /// <summary>
        /// Hides the scene sprites and freezes hover handling, which is what stops the permanent
        /// per-frame handler from acting on the cursor while the town is away.
        /// </summary>
        public static void Hide()
        {
            townBg.Hide();

            bank.Hide();
            church.Hide();
            cityHall.Hide();
            decoration.Hide();
            prison.Hide();
            shipyard.Hide();
            store.Hide();
            tavern.Hide();

            nationFlag1.Hide();
            nationFlag2.Hide();

            waves.Hide();

            freezeSubinterface = true;
        }
    }
}
