using OpenSea;
using Xunit;

namespace OpenSea.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        [Fact]
        public void StartShowsTheMainMenu()
        {
            GameRunner.Start();

            Assert.True(GameRunner.MenuShownAtStart);
        }

        [Fact]
        public void NewGameFadesIntoSantoDomingoWithTheInterface()
        {
            GameRunner.Start();
            MainMenuScene.Show();
            GameInterface.Hide();

            // The menu's start button.
            GameRunner.Click(473, 352);
            GameRunner.FinishFade();

            Assert.False(MainDatabase.InterfaceStatus.mainMenuActive);
            Assert.Equal(0, MainDatabase.currentColony);
            Assert.True(GameInterface.locationNameBagde.Visible);
        }

        [Fact]
        public void MenuButtonReturnsToTheMenuOverAHiddenTown()
        {
            GameRunner.EnterSantoDomingo();

            // The navbar's menu button.
            GameRunner.Click(857, 68);
            GameRunner.FinishFade();

            Assert.True(MainDatabase.InterfaceStatus.mainMenuActive);
            Assert.False(GameInterface.locationNameBagde.Visible);
            Assert.True(TownScene.FreezeSubinterface);
        }

        [Fact]
        public void QuitExitsOnTheNextUpdate()
        {
            GameRunner.Start();
            bool exited = false;
            GameRunner.Engine.Exiting += (sender, args) => exited = true;

            Engine.QuitGame();
            GameRunner.Frames(1);

            Assert.True(exited);
        }
    }
}
