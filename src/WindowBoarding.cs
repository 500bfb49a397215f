namespace OpenSea
{
    /// <summary>
    /// Boarding fight, started by EnemyShip when the hulls touch. The crews settle it at once:
    /// the player wins with at least as many men as the enemy. Either way the player's ship
    /// leaves the battle; a win opens the booty window in boarded mode, a loss shows game over.
    /// </summary>
    static class WindowBoarding
    {
        public static void Show()
        {
            PlayerShip.Hide();

            if (MainDatabase.PlayerShip.currentCrew >= MainDatabase.EnemyShip.currentCrew)
            {
                WindowBooty.OpenUsingBoardedMode();
            }
            else
            {
                GameInterface.ShowGameOver();
            }
        }
    }
}
