using Microsoft.Xna.Framework;

namespace OpenSea
{
    /// <summary>
    /// World map between the two colonies: a click on a colony's mark sets the route, the ship's
    /// mark sails toward it, days pass on the way and a ship may be met each day.
    /// </summary>
    static class WorldMapScene
    {
        static Sprite mapBg;

        static Sprite santoDomingoMark;
        static Sprite portRoyalMark;

        static Sprite shipMark;

        /// <summary>
        /// Held by MainDatabase.currentColony while at sea and by MainDatabase.Route.route once
        /// there is no voyage; neither colony's number, so the close-map button (code 21) does
        /// nothing at sea.
        /// </summary>
        const byte noColony = 2;

        /// <summary>
        /// Pixels the ship's mark moves on each update of a voyage.
        /// </summary>
        const float shipSpeed = 1f;

        /// <summary>
        /// Updates of sailing that make one day.
        /// </summary>
        const int updatesPerDay = 50;

        /// <summary>
        /// One day in this many brings a meeting at sea.
        /// </summary>
        const int meetingOdds = 4;

        static int dayTimer;

        /// <summary>
        /// Set by a meeting and cleared by ContinueSailingRoute; while set the ship's mark stays
        /// where the other ship was met.
        /// </summary>
        static bool sailingStopped;

        /// <summary>
        /// Guards against subscribing the update twice.
        /// </summary>
        static bool active;

        static WorldMapScene()
        {
            mapBg = new Sprite(0, 0, "Sprites/scenes/worldMap", 0.11f);
            mapBg.Hide();

            // Santo Domingo lies east of Port Royal, as Hispaniola lies east of Jamaica.
            santoDomingoMark = new Sprite(620, 380, "Sprites/interface/map/santoDomingoMark", 0.105f);
            santoDomingoMark.Hide();

            portRoyalMark = new Sprite(300, 450, "Sprites/interface/map/portRoyalMark", 0.105f);
            portRoyalMark.Hide();

            // Above the colonies' marks, below the meeting window (0.1).
            shipMark = new Sprite(0, 0, "Sprites/interface/map/shipMark", 0.102f);
            shipMark.Position = Anchor(santoDomingoMark);
            shipMark.Hide();

            dayTimer = 0;
            sailingStopped = false;
            active = false;
        }

        /// <summary>
        /// Starts a fade and builds the map once the screen is dark, as the town arrivals do.
        /// </summary>
        public static void ChangeSceneToWorldMap()
        {
            MainDatabase.InterfaceStatus.placement = 1;
            FadeScene.Fade();

            Engine.GameUpdated += WorldMapFadeWait;
        }

        private static void WorldMapFadeWait()
        {
            if (FadeScene.Faded == true)
            {
                // Only a battle turns the 2D camera on, so this takes the battle off the screen.
                // PlayerShip.Hide also hides the reload and health bars.
                if (MainDatabase.is2DCameraActive == true)
                {
                    MainDatabase.is2DCameraActive = false;
                    PlayerShip.Hide();
                    EnemyShip.Hide();
                    CloudsEngine.Hide();
                }

                TownScene.Hide();

                GameInterface.ChangeToSeaMapMode();

                // In a colony the ship's mark waits on that colony; at sea a voyage under way
                // goes on from where it was.
                switch (MainDatabase.currentColony)
                {
                    case Constants.BasicConsts.Colonies.santoDomingo:
                        shipMark.Position = Anchor(santoDomingoMark);
                        GameInterface.EnableCloseMapButton();
                        break;
                    case Constants.BasicConsts.Colonies.portRoyal:
                        shipMark.Position = Anchor(portRoyalMark);
                        GameInterface.EnableCloseMapButton();
                        break;
                    default:
                        GameInterface.DisableCloseMapButton();
                        break;
                }

                Show();
                ContinueSailingRoute();

                Engine.GameUpdated -= WorldMapFadeWait;
            }
        }

        /// <summary>
        /// Point where the ship's mark stands on a colony's mark, both centred.
        /// </summary>
        private static Vector2 Anchor(Sprite colonyMark)
        {
            return colonyMark.Position + new Vector2((colonyMark.SpriteTexture.Width - shipMark.SpriteTexture.Width) / 2,
                (colonyMark.SpriteTexture.Height - shipMark.SpriteTexture.Height) / 2);
        }

        private static void Engine_GameUpdated()
        {
            // Hidden marks give no clicks, so the course is fixed while a meeting is open.
            if (santoDomingoMark.OnClick() == true)
            {
                MainDatabase.Route.route = Constants.BasicConsts.Colonies.santoDomingo;
            }

            if (portRoyalMark.OnClick() == true)
            {
                MainDatabase.Route.route = Constants.BasicConsts.Colonies.portRoyal;
            }

            // A route to the colony the ship is in is no voyage.
            if (MainDatabase.Route.route != noColony && MainDatabase.Route.route != MainDatabase.currentColony &&
                sailingStopped == false)
            {
                Sail();
            }
        }

        private static void Sail()
        {
            if (MainDatabase.currentColony != noColony)
            {
                MainDatabase.currentColony = noColony;
                GameInterface.DisableCloseMapButton();
            }

            Vector2 target;
            if (MainDatabase.Route.route == Constants.BasicConsts.Colonies.santoDomingo)
            {
                target = Anchor(santoDomingoMark);
            }
            else
            {
                target = Anchor(portRoyalMark);
            }

            Vector2 way = target - shipMark.Position;

            if (way.Length() <= shipSpeed)
            {
                shipMark.Position = target;

                MainDatabase.currentColony = MainDatabase.Route.route;
                MainDatabase.Route.route = noColony;
                GameInterface.EnableCloseMapButton();
            }
            else
            {
                way.Normalize();
                shipMark.Position += way * shipSpeed;

                PassDay();
            }
        }

        /// <summary>
        /// Counts the updates of sailing; each full day moves the date, ages the news and may
        /// bring a meeting.
        /// </summary>
        private static void PassDay()
        {
            dayTimer++;
            if (dayTimer >= updatesPerDay)
            {
                dayTimer = 0;

                MainDatabase.currentDay++;
                // UpdateDate rolls the month over itself.
                DateStatus.UpdateDate();
                MainDatabase.News.UpdateNews();

                if (CollectionOfMethods.RandomNumber(0, meetingOdds) == 0)
                {
                    MeetShip();
                }
            }
        }

        /// <summary>
        /// Stops the voyage and hides the colonies' marks, which lie under the meeting window and
        /// would take its clicks.
        /// </summary>
        private static void MeetShip()
        {
            sailingStopped = true;

            santoDomingoMark.Hide();
            portRoyalMark.Hide();

            WindowMeeting.Show();
        }

        /// <summary>
        /// Puts the map back the way it is while sailing, after a meeting.
        /// </summary>
        public static void ChangeContentToDefault()
        {
            santoDomingoMark.Show();
            portRoyalMark.Show();
        }

        /// <summary>
        /// Moves the ship on along its route after a meeting.
        /// </summary>
        public static void ContinueSailingRoute()
        {
            sailingStopped = false;
        }

        private static void RegisterEvents()
        {
            if (!active)
            {
                Engine.GameUpdated += Engine_GameUpdated;
                active = true;
            }
        }

        private static void KillEvents()
        {
            if (active)
            {
                Engine.GameUpdated -= Engine_GameUpdated;
                active = false;
            }
        }

        private static void Show()
        {
            mapBg.Show();
            shipMark.Show();
            ChangeContentToDefault();

            RegisterEvents();
        }

        public static void Hide()
        {
            mapBg.Hide();
            santoDomingoMark.Hide();
            portRoyalMark.Hide();
            shipMark.Hide();

            KillEvents();
        }
    }
}
