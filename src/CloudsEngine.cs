/*
 * Places four cloud sprites at random and repeats the placement until no two of them overlap.
 * Randomize builds new clouds, turns each texture into a colour array and a matrix that positions
 * it, then tests every pair with CollectionOfMethods.TexturesCollide. On any hit, the clouds are
 * hidden and the whole placement starts again. Show randomizes and then shows all four, and Hide
 * hides the current set, so Randomize must have run before Hide is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    static class CloudsEngine
    {
        /// <summary>
        /// The arrays are parallel: index i of clouds, colors and mat all describe the same cloud.
        /// </summary>
        static Cloud[] clouds = new Cloud[4];
        static Color[][,] colors;
        static Matrix[] mat = new Matrix[4];
        static CloudsEngine()
        {
            colors = new Color[4][,];
        }

        public static void Randomize()
        {
            bool generateAgain = false;
            FillClouds();
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = CollectionOfMethods.TextureTo2DArray(clouds[i].CloudSprite.SpriteTexture);
            }

            for (int i = 0; i < mat.Length; i++)
            {
                // The first translation moves the texture centre to the origin and the second
                // moves it to the sprite's X and Y; for a 200 by 100 texture at (300, 200) the
                // texture spans 200 to 400 across and 150 to 250 down.
                mat[i] = Matrix.CreateTranslation(-(clouds[i].CloudSprite.SpriteTexture.Width / 2), -(clouds[i].CloudSprite.SpriteTexture.Height / 2), 0) * Matrix.CreateTranslation(clouds[i].CloudSprite.X, clouds[i].CloudSprite.Y, 0);
            }

            // Checks each unordered pair once, six pairs for four clouds; generateAgain stops the
            // outer loop and break stops the inner one at the first overlap.
            for (int currentComparableCloudIndex = 0; currentComparableCloudIndex < clouds.Length && !generateAgain; currentComparableCloudIndex++)
            {
                for (int nextComparableCloudIndex = currentComparableCloudIndex + 1; nextComparableCloudIndex < clouds.Length; nextComparableCloudIndex++)
                {
                    if (CollectionOfMethods.TexturesCollide(colors[currentComparableCloudIndex], mat[currentComparableCloudIndex], colors[nextComparableCloudIndex], mat[nextComparableCloudIndex]))
                    {
                        Hide();
                        generateAgain = true;
                        break;
                    }
                }
            }
            if (generateAgain)
            {
                // A fresh random set is tried through recursion, as many times as it takes to find
                // one without overlap.
                Randomize();
            }
        }

        private static void FillClouds()
        {
            // Clouds 0 and 2 draw their position from 0–500 by 0–375, and clouds 1 and 3 from
            // 500–1000 by 375–750; the third argument is drawn between 2 and 4.
            clouds[0] = new Cloud(
                    CollectionOfMethods.RandomNumber(0, 500),
                    CollectionOfMethods.RandomNumber(0, 375),
                    CollectionOfMethods.RandomNumber(2, 4)
                    );
            clouds[1] = new Cloud(
                CollectionOfMethods.RandomNumber(500, 1000),
                CollectionOfMethods.RandomNumber(375, 750),
                CollectionOfMethods.RandomNumber(2, 4)
                );
            clouds[2] = new Cloud(
                    CollectionOfMethods.RandomNumber(0, 500),
                    CollectionOfMethods.RandomNumber(0, 375),
                    CollectionOfMethods.RandomNumber(2, 4)
                    );
            clouds[3] = new Cloud(
                CollectionOfMethods.RandomNumber(500, 1000),
                CollectionOfMethods.RandomNumber(375, 750),
                CollectionOfMethods.RandomNumber(2, 4)
                );
        }

        public static void Hide()
        {
            clouds[0].Hide();
            clouds[1].Hide();
            clouds[2].Hide();
            clouds[3].Hide();
        }

        public static void Show()
        {
            Randomize();
            clouds[0].Show();
            clouds[1].Show();
            clouds[2].Show();
            clouds[3].Show();
        }
    }
}
