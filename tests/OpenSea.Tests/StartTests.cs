/*
 * Drives the shared Engine through its first frame, the menu's new game, the navbar's menu button
 * and quitting, clicking at fixed window coordinates through GameRunner.Click.
 * TexturesCollideTests needs no engine: it hands CollectionOfMethods.TexturesCollide two colour
 * grids and the matrices that place them.
 */
using Microsoft.Xna.Framework;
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

            // The flag is taken on the engine's first frame, so it holds whichever test in the run
            // calls Start first.
            Assert.True(GameRunner.MenuShownAtStart);
        }

        [Fact]
        public void NewGameFadesIntoSantoDomingoWithTheInterface()
        {
            GameRunner.Start();
            // The menu is put back over a hidden interface, so the click lands on the menu
            // whatever an earlier test left on screen.
            MainMenuScene.Show();
            GameInterface.Hide();

            // The menu's start button.
            GameRunner.Click(473, 352);
            GameRunner.FinishFade();

            Assert.False(MainDatabase.InterfaceStatus.mainMenuActive);
            Assert.Equal(0, MainDatabase.currentColony);
            Assert.True(GameInterface.locationNameBadge.Visible);
        }

        [Fact]
        public void MenuButtonReturnsToTheMenuOverAHiddenTown()
        {
            GameRunner.EnterSantoDomingo();

            // The navbar's menu button.
            GameRunner.Click(857, 68);
            GameRunner.FinishFade();

            Assert.True(MainDatabase.InterfaceStatus.mainMenuActive);
            Assert.False(GameInterface.locationNameBadge.Visible);
            Assert.True(TownScene.FreezeSubinterface);
        }

        [Fact]
        public void QuitExitsOnTheNextUpdate()
        {
            GameRunner.Start();
            bool exited = false;
            GameRunner.Engine.Exiting += (sender, args) => exited = true;

            Engine.QuitGame();
            // The test expects the exit on the frame after QuitGame, not during the call itself.
            GameRunner.Frames(1);

            Assert.True(exited);
        }
    }

    public class TexturesCollideTests
    {
        /// <summary>
        /// A solid bar 10 wide and 2 high.
        /// </summary>
        static Color[,] Bar()
        {
            Color[,] bar = new Color[10, 2];
            for (int x = 0; x < 10; x++)
            {
                for (int y = 0; y < 2; y++)
                {
                    bar[x, y] = Color.White;
                }
            }
            return bar;
        }

        [Fact]
        public void OverlappingTexturesCollide()
        {
            // Shifted 5 right and 1 down, the second bar covers x 5 to 9 of the first bar's row 1.
            Assert.True(CollectionOfMethods.TexturesCollide(Bar(), Matrix.Identity,
                Bar(), Matrix.CreateTranslation(5, 1, 0)));
        }

        [Fact]
        public void TexturesApartDoNotCollide()
        {
            // Shifted 5 down, it covers rows 5 and 6, clear of the first bar's rows 0 and 1.
            Assert.False(CollectionOfMethods.TexturesCollide(Bar(), Matrix.Identity,
                Bar(), Matrix.CreateTranslation(0, 5, 0)));
        }

        [Fact]
        public void TexturesApartOnlyOnceRotatedDoNotCollide()
        {
            // Laid flat the second bar overlaps the first's right end; turned upright about its
            // centre it stands beside it.
            Matrix flat = Matrix.CreateTranslation(-5, -1, 0) * Matrix.CreateTranslation(12, 1, 0);
            // Both matrices move the centre (5, 1) to the origin and then to (12, 1). Flat, the
            // bar covers x 7 to 16, over the first bar's 7 to 9. Turned a quarter, it covers x 12
            // and 13, y -4 to 5, right of the first bar's x 0 to 9.
            Matrix upright = Matrix.CreateTranslation(-5, -1, 0) * Matrix.CreateRotationZ(MathHelper.PiOver2) *
                Matrix.CreateTranslation(12, 1, 0);

            Assert.True(CollectionOfMethods.TexturesCollide(Bar(), Matrix.Identity, Bar(), flat));
            Assert.False(CollectionOfMethods.TexturesCollide(Bar(), Matrix.Identity, Bar(), upright));
        }

        [Fact]
        public void TransparentPixelsDoNotCollide()
        {
            Color[,] clear = Bar();
            for (int x = 0; x < 10; x++)
            {
                clear[x, 0] = Color.Transparent;
                clear[x, 1] = Color.Transparent;
            }

            // Placed exactly on the first bar, a fully transparent grid must still not collide.
            Assert.False(CollectionOfMethods.TexturesCollide(Bar(), Matrix.Identity,
                clear, Matrix.Identity));
        }
    }
}
