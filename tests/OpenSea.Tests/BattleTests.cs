using System;
using Microsoft.Xna.Framework;
using OpenSea;
using Xunit;

namespace OpenSea.Tests
{
    /// <summary>
    /// The battle from the meeting's attack (code 22) to the booty window, game over and the
    /// return to the world map (code 25).
    /// </summary>
    [Collection("Game")]
    public class BattleTests
    {
        static bool BootyShown(byte mode)
        {
            return ((Sprite)GameRunner.Field(typeof(WindowBooty), "windowImage")).Visible && (byte)GameRunner.Field(typeof(WindowBooty), "mode") == mode;
        }

        static Sprite GameOver
        {
            get { return (Sprite)GameRunner.Field(typeof(GameInterface), "gameOver"); }
        }

        /// <summary>
        /// What the attack button (22) does, stepped until the ships are shown. The enemy waits
        /// far off the player's start, out of reach of its cannons and hull.
        /// </summary>
        static void StartBattle(int enemyCrew)
        {
            GameRunner.Start();
            MainDatabase.EnemyShip.ChangeEnemyShipToBarque();
            MainDatabase.EnemyShip.currentCrew = enemyCrew;
            MainDatabase.PlayerShip.currentCrew = 40;
            MainDatabase.PlayerShip.cannonsPower = 10;
            MainDatabase.Quests.destroyFrenchShip = false;
            PlayerShip.Health = MainDatabase.PlayerShip.maxHealth;
            EnemyShip.ShipSprite.Position = new Vector2(700, 700);

            BattleScene.ChangeSceneToBattle();
            for (int i = 0; i < 200 && !PlayerShip.ShipSprite.Visible; i++)
            {
                GameRunner.Frames(1);
            }
            Assert.True(EnemyShip.ShipSprite.Visible);
            EnemyShip.ShipSprite.Position = PlayerShip.Position + new Vector2(600, 600);
            GameRunner.FinishFade();
            EnemyShip.ShipSprite.Position = PlayerShip.Position + new Vector2(600, 600);
        }

        /// <summary>
        /// Takes whatever of a battle is left off the engine, so the next test starts clean.
        /// </summary>
        static void EndBattle()
        {
            foreach (Cannonball ball in MainDatabase.Cannonballs.cannonBalls.ToArray())
            {
                ball.Hide();
            }
            MainDatabase.Cannonballs.cannonBalls.Clear();
            PlayerShip.Hide();
            EnemyShip.Hide();
            CloudsEngine.Hide();
            WindowBooty.Hide();
            GameOver.Hide();
            PlayerShip.Health = MainDatabase.PlayerShip.maxHealth;
            GameRunner.FinishFade();
        }

        /// <summary>
        /// The camera, the cannonballs and the hull matrices place the player's ship in the
        /// battle's world, so it must be drawn through the camera like the enemy.
        /// </summary>
        [Fact]
        public void PlayerShipIsDrawnInTheBattleWorld()
        {
            StartBattle(10);
            try
            {
                var cameraPass = (Delegate)GameRunner.Field(typeof(Engine), "drawCamera2D");
                Assert.Contains(cameraPass.GetInvocationList(), handler => handler.Target == PlayerShip.ShipSprite);

                // The wake keeps only the marks that have not faded yet, however long the ship sails.
                for (int i = 0; i < 300; i++)
                {
                    EnemyShip.ShipSprite.Position = PlayerShip.Position + new Vector2(600, 600);
                    GameRunner.Frames(1);
                }
                Assert.True(((System.Collections.IList)GameRunner.Field(typeof(PlayerShip), "trackList")).Count < 200);
            }
            finally
            {
                EndBattle();
            }
        }

        [Fact]
        public void CannonballOnTheEnemyHullLowersItsHealth()
        {
            StartBattle(10);
            try
            {
                var ball = new Cannonball(EnemyShip.ShipSprite.Position, Vector2.Zero);
                MainDatabase.Cannonballs.cannonBalls.Add(ball);
                GameRunner.Frames(1);

                Assert.Equal(MainDatabase.EnemyShip.maxHealth - 10, EnemyShip.Health);
                Assert.False(BootyShown(1));
            }
            finally
            {
                EndBattle();
            }
        }

        [Fact]
        public void SinkingTheEnemyOpensTheBootyInSunkMode()
        {
            StartBattle(10);
            try
            {
                EnemyShip.Health = 0;
                GameRunner.Frames(1);

                Assert.True(BootyShown(1));
                Assert.False(PlayerShip.ShipSprite.Visible);
                Assert.False(EnemyShip.ShipSprite.Visible);
            }
            finally
            {
                EndBattle();
            }
        }

        [Fact]
        public void BoardingWithTheBiggerCrewOpensTheBootyInBoardedMode()
        {
            StartBattle(10);
            try
            {
                int entries = MainDatabase.Logbook.noteBase.Count;
                EnemyShip.ShipSprite.Position = PlayerShip.Position;
                GameRunner.Frames(1);

                Assert.True(BootyShown(0));
                Assert.False(GameOver.Visible);
                Assert.False(PlayerShip.ShipSprite.Visible);
                Assert.False(EnemyShip.ShipSprite.Visible);
                Assert.Equal(entries + 1, MainDatabase.Logbook.noteBase.Count);
            }
            finally
            {
                EndBattle();
            }
        }

        /// <summary>
        /// A boarding puts the enemy back on its start point, as sinking does, so the next battle
        /// does not open with the hulls touching.
        /// </summary>
        [Fact]
        public void BattleAfterABoardingCanBeFought()
        {
            StartBattle(10);
            try
            {
                EnemyShip.ShipSprite.Position = PlayerShip.Position;
                GameRunner.Frames(1);
                Assert.True(BootyShown(0));

                // Code 25 back to the map, then code 22 on the next meeting.
                WindowBooty.Hide();
                WorldMapScene.ChangeSceneToWorldMap();
                GameRunner.FinishFade();
                BattleScene.ChangeSceneToBattle();
                GameRunner.FinishFade();

                Assert.True(EnemyShip.ShipSprite.Visible);
                Assert.True(PlayerShip.ShipSprite.Visible);
                Assert.False(BootyShown(0));
            }
            finally
            {
                EndBattle();
            }
        }

        [Fact]
        public void BoardingWithTheSmallerCrewShowsGameOver()
        {
            StartBattle(60);
            try
            {
                EnemyShip.ShipSprite.Position = PlayerShip.Position;
                GameRunner.Frames(1);

                Assert.True(GameOver.Visible);
                Assert.False(BootyShown(0));
                Assert.False(PlayerShip.ShipSprite.Visible);
            }
            finally
            {
                EndBattle();
            }
        }

        [Fact]
        public void PlayerHealthAtZeroShowsGameOver()
        {
            StartBattle(10);
            try
            {
                PlayerShip.Health = 0;
                GameRunner.Frames(1);

                Assert.True(GameOver.Visible);
                Assert.True(EnemyShip.StopFiringLeft);
                Assert.True(EnemyShip.StopFiringRight);
            }
            finally
            {
                EndBattle();
            }
        }

        /// <summary>
        /// The booty window's button (25) leads to the world map, which must leave nothing of the
        /// battle drawn through the camera or running on the engine's update.
        /// </summary>
        [Fact]
        public void ContinueSailingAfterTheBootyLeavesNothingOfTheBattle()
        {
            StartBattle(10);
            try
            {
                EnemyShip.Health = 0;
                GameRunner.Frames(1);
                Assert.True(BootyShown(1));

                WindowBooty.Hide();
                WorldMapScene.ChangeSceneToWorldMap();
                GameRunner.FinishFade();

                Assert.Equal(1, MainDatabase.InterfaceStatus.placement);
                Assert.False(MainDatabase.is2DCameraActive);
                Assert.False(EnemyShip.ShipSprite.Visible);
                var updated = (Delegate)GameRunner.Field(typeof(Engine), "gameUpdated");
                foreach (Delegate handler in updated.GetInvocationList())
                {
                    Type owner = handler.Method.DeclaringType;
                    Assert.True(owner != typeof(PlayerShip) && owner != typeof(EnemyShip) && owner != typeof(Cloud) && owner != typeof(Camera2D),
                        owner.Name + "." + handler.Method.Name + " still runs");
                }
            }
            finally
            {
                EndBattle();
            }
        }
    }
}
