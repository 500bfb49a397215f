namespace OpenSea
{
    /// <summary>
    /// The main menu: a background with the start and quit buttons, shown over a hidden game.
    /// </summary>
    static class MainMenuScene
    {
        static Sprite menuBg;

        static Button startButton;
        static Button quitButton;

        static MainMenuScene()
        {
            menuBg = new Sprite(0, 0, "Sprites/scenes/mainMenu", 0.11f);
            menuBg.Hide();

            // Code 54 fades into Santo Domingo, code 56 quits.
            startButton = new Button("Sprites/interface/buttons/mainMenu/start",
                "Sprites/interface/buttons/mainMenuActive/start", 413, 330, 54);
            startButton.Hide();

            quitButton = new Button("Sprites/interface/buttons/mainMenu/quit",
                "Sprites/interface/buttons/mainMenuActive/quit", 413, 400, 56);
            quitButton.Hide();
        }

        /// <summary>
        /// Hides the scene under the menu first, so no town or map stays drawn or clickable
        /// beneath it.
        /// </summary>
        public static void Show()
        {
            TownScene.Hide();
            WorldMapScene.Hide();

            MainDatabase.InterfaceStatus.mainMenuActive = true;

            menuBg.Show();
            startButton.Show();
            quitButton.Show();
        }

        /// <summary>
        /// Leaving the menu brings back the game interface: the navbar, its buttons, the date and
        /// the money.
        /// </summary>
        public static void Hide()
        {
            MainDatabase.InterfaceStatus.mainMenuActive = false;

            menuBg.Hide();
            startButton.Hide();
            quitButton.Hide();

            GameInterface.Show();
        }
    }
}
