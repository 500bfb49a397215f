/*
 * Switches the game into a battle. ChangeSceneToBattle records the placement, starts a fade and
 * hooks a per-frame check. Once the fade reports done, that check brings up the battle view and
 * unhooks itself. The six water tiles are built once and are only shown here.
 */
using Microsoft.Xna.Framework;

namespace OpenSea
{
    static class BattleScene
    {
        static WaterSprite waterTerrain;
        static WaterSprite waterTerrain1;
        static WaterSprite waterTerrain2;
        static WaterSprite waterTerrain3;
        static WaterSprite waterTerrain4;
        static WaterSprite waterTerrain5;

        /// <summary>
        /// The tiles sit 1000 units apart in two columns, x at -1000 and 0, and three rows, y at
        /// -1000, 0 and 1000.
        /// </summary>
        static BattleScene()
        {
            waterTerrain =  new WaterSprite(0, 0, "Textures/waterTexture");
            waterTerrain1 = new WaterSprite(-1000, 0, "Textures/waterTexture");
            waterTerrain2 = new WaterSprite(-1000, 1000, "Textures/waterTexture");
            waterTerrain3 = new WaterSprite(0, 1000, "Textures/waterTexture");
            waterTerrain4 = new WaterSprite(0, -1000, "Textures/waterTexture");
            waterTerrain5 = new WaterSprite(-1000, -1000, "Textures/waterTexture");
        }

        public static void ChangeSceneToBattle()
        {
            MainDatabase.InterfaceStatus.placement = 2;
            FadeScene.Fade();
            Engine.GameUpdated += new Engine.DelegateGameUpdated(BattleFadeWait);
        }

        private static void BattleFadeWait()
        {
            if (FadeScene.Faded == true)
            {
                Camera2D.Activate();

                WindowMeeting.Hide();
                GameInterface.ChangeToBattleMode();

                CloudsEngine.Show();
                WorldMapScene.Hide();
                GameInterface.Stat.Show();
                PlayerShip.Show();
                EnemyShip.Show();
                waterTerrain.Show();
                waterTerrain1.Show();
                waterTerrain2.Show();
                waterTerrain3.Show();
                waterTerrain4.Show();
                waterTerrain5.Show();
                // Removing a new delegate for the same static method unhooks the one added in
                // ChangeSceneToBattle, because delegates compare equal by method and target.
                Engine.GameUpdated -= new Engine.DelegateGameUpdated(BattleFadeWait);
            }
        }
    }
}
