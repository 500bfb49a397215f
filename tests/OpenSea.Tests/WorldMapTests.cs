/*
 * Drives a voyage from Santo Domingo to Port Royal on the world map by stepping the game frame by
 * frame through GameRunner, then checks the calendar, the close-map button, the meeting window and
 * the return from battle. Each test swaps MainDatabase.random for a subclass whose two-argument
 * Next is fixed, so meetings happen or don't, and puts the saved instance back in finally.
 * MainDatabase is static state shared by every test, so each test restores what it changes. The
 * xUnit "Game" collection keeps these tests from running in parallel with others in that
 * collection. Every voyage starts with SetSailFromSantoDomingo; the other helpers then advance it.
 */
using System;
using OpenSea;
using Xunit;

namespace OpenSea.Tests
{
    /// <summary>
    /// Voyages on the world map. The meeting roll goes through MainDatabase.random, so the tests
    /// put in a Random that always rolls the lowest number (a meeting) or the highest (none).
    /// </summary>
    [Collection("Game")]
    public class WorldMapTests
    {
        /// <summary>
        /// Only the two-argument Next is overridden, and it returns its lower bound, so Next(0,
        /// 100) gives 0; the other Next overloads keep Random's behaviour.
        /// </summary>
        internal class LowestRandom : Random
        {
            public override int Next(int minValue, int maxValue)
            {
                return minValue;
            }
        }

        /// <summary>
        /// Returns the top of the half-open range, so Next(0, 100) gives 99.
        /// </summary>
        class HighestRandom : Random
        {
            public override int Next(int minValue, int maxValue)
            {
                return maxValue - 1;
            }
        }

        /// <summary>
        /// Colony indices, compared with MainDatabase.currentColony and written to Route.route.
        /// </summary>
        const byte santoDomingo = 0;
        const byte portRoyal = 1;

        /// <summary>
        /// Leaves Santo Domingo by the sea (the town's click on the waves) and sets the route a
        /// click on Port Royal's mark sets.
        /// </summary>
        static void SetSailFromSantoDomingo()
        {
            // The town is entered and the fade finished before the route is written, so the route
            // is set on the world map scene itself.
            GameRunner.EnterSantoDomingo();
            WorldMapScene.ChangeSceneToWorldMap();
            GameRunner.FinishFade();
            MainDatabase.Route.route = portRoyal;
        }

        /// <summary>
        /// The navbar's close-map button (code 21).
        /// </summary>
        static void ClickCloseMap()
        {
            GameRunner.Click(GameInterface.CloseMapButton);
        }

        /// <summary>
        /// Sets sail and sails until the first day passes, which meets a ship when random gives
        /// its lowest value.
        /// </summary>
        static void SailUntilMeeting()
        {
            SetSailFromSantoDomingo();
            SailUntilNextDay();
        }

        /// <summary>
        /// Stops as soon as currentDay changes, or after 500 frames. It asserts nothing, so callers
        /// check what the new day brought.
        /// </summary>
        static void SailUntilNextDay()
        {
            int day = MainDatabase.currentDay;
            for (int i = 0; i < 500 && MainDatabase.currentDay == day; i++)
            {
                GameRunner.Frames(1);
            }
        }

        /// <summary>
        /// The meeting's keep-sailing button (code 23).
        /// </summary>
        static void KeepSailing()
        {
            // Does the button's steps in its order: reset the map content, resume the route, then
            // hide the meeting window.
            WorldMapScene.ChangeContentToDefault();
            WorldMapScene.ContinueSailingRoute();
            WindowMeeting.Hide();
        }

        static void SailUntilArrival(byte colony)
        {
            // The 2000-frame cap ends a voyage that never arrives; the assert below then fails
            // with the colony that was expected.
            for (int i = 0; i < 2000 && MainDatabase.currentColony != colony; i++)
            {
                GameRunner.Frames(1);
            }
            Assert.Equal(colony, MainDatabase.currentColony);
        }

        [Fact]
        public void VoyagePassesDaysArrivesAndCloseMapEntersTheTown()
        {
            // Saved here and restored in finally so later tests see the original generator even
            // when an assert throws.
            Random random = MainDatabase.random;
            MainDatabase.random = new HighestRandom();
            try
            {
                SetSailFromSantoDomingo();
                int year = MainDatabase.currentYear;
                // Starting on the last day of December means the days passed at sea must roll into
                // January of the next year.
                MainDatabase.currentDay = 31;
                MainDatabase.currentMonth = 12;

                SailUntilArrival(portRoyal);

                // The days past the last of December begin the next year.
                Assert.Equal(1, MainDatabase.currentMonth);
                Assert.Equal(year + 1, MainDatabase.currentYear);
                // Docked at a colony, the close button shows its active sprite; out at sea the
                // test below expects the passive one.
                Assert.Equal("Sprites/interface/buttons/navbar/close", GameInterface.CloseMapButton.IdleLoc);

                ClickCloseMap();
                GameRunner.FinishFade();

                // Placement 0 follows closing the map at a town, while the at-sea test expects 1.
                Assert.Equal(0, MainDatabase.InterfaceStatus.placement);
                Assert.Equal("Sprites/interface/names/portRoyalBadge", GameInterface.locationNameBadge.AssetName);
                Assert.True(GameInterface.locationNameBadge.Visible);
            }
            finally
            {
                MainDatabase.random = random;
            }
        }

        [Fact]
        public void CloseMapAtSeaEntersNoTown()
        {
            Random random = MainDatabase.random;
            MainDatabase.random = new HighestRandom();
            try
            {
                SetSailFromSantoDomingo();
                GameRunner.Frames(60);

                Assert.NotEqual(santoDomingo, MainDatabase.currentColony);
                Assert.NotEqual(portRoyal, MainDatabase.currentColony);
                Assert.Equal("Sprites/interface/buttons/navbar/closePassive", GameInterface.CloseMapButton.IdleLoc);

                ClickCloseMap();
                GameRunner.Frames(120);

                Assert.Equal(1, MainDatabase.InterfaceStatus.placement);
                Assert.False(GameInterface.locationNameBadge.Visible);

                SailUntilArrival(portRoyal);
            }
            finally
            {
                MainDatabase.random = random;
            }
        }

        [Fact]
        public void MeetingStopsSailingUntilKeepSailing()
        {
            Random random = MainDatabase.random;
            MainDatabase.random = new LowestRandom();
            try
            {
                SailUntilMeeting();
                // Switching to HighestRandom right after the meeting keeps any later roll from
                // starting another one.
                MainDatabase.random = new HighestRandom();
                // Reads the window's labels by field name; the country label must start 5 pixels
                // past part1's measured text, e.g. X 100 and width 120 give 225.
                var part1 = (StringSprite)GameRunner.Field(typeof(WindowMeeting), "part1");
                var country = (StringSprite)GameRunner.Field(typeof(WindowMeeting), "country");
                Assert.Equal(part1.X + (int)part1.Font.MeasureString(part1.Text).X + 5, country.X);

                int day = MainDatabase.currentDay;
                // 120 frames with the meeting open must leave the day unchanged, showing that
                // sailing has paused.
                GameRunner.Frames(120);
                Assert.Equal(day, MainDatabase.currentDay);
                Assert.NotEqual(portRoyal, MainDatabase.currentColony);

                KeepSailing();

                // A later meeting with a nation at peace greets the player again.
                MainDatabase.Relations.France = "Peace";
                MainDatabase.random = new LowestRandom();
                SailUntilNextDay();
                Assert.Equal("Captain, I see a", part1.Text);
                Assert.Equal(part1.X + (int)part1.Font.MeasureString(part1.Text).X + 5, country.X);
                MainDatabase.random = new HighestRandom();
                KeepSailing();

                SailUntilArrival(portRoyal);
                // The day has moved on by arrival, so the voyage resumed after KeepSailing.
                Assert.NotEqual(day, MainDatabase.currentDay);
            }
            finally
            {
                MainDatabase.random = random;
                // The relation is set back to "War" whatever the test's outcome.
                MainDatabase.Relations.France = "War";
            }
        }

        [Fact]
        public void BootyAfterAttackReturnsToTheVoyage()
        {
            Random random = MainDatabase.random;
            MainDatabase.random = new LowestRandom();
            try
            {
                SailUntilMeeting();
                // The original generator is restored before the battle so the fight does not run
                // on fixed rolls.
                MainDatabase.random = random;

                // Code 22: attack.
                BattleScene.ChangeSceneToBattle();
                WindowMeeting.Hide();
                GameRunner.FinishFade();
                Assert.True(MainDatabase.is2DCameraActive);

                // Code 25: the booty window's button.
                WindowBooty.Hide();
                WorldMapScene.ChangeSceneToWorldMap();
                // HighestRandom is set before the fade finishes, so frames run while returning to
                // the map roll no new meeting.
                MainDatabase.random = new HighestRandom();
                GameRunner.FinishFade();

                Assert.False(MainDatabase.is2DCameraActive);
                Assert.False(PlayerShip.ShipSprite.Visible);
                Assert.False(EnemyShip.ShipSprite.Visible);
                SailUntilArrival(portRoyal);
            }
            finally
            {
                MainDatabase.random = random;
            }
        }
    }
}
