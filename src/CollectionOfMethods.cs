using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    /// <summary>
    /// Helpers shared by the database, the ships, the clouds and the windows.
    /// </summary>
    static class CollectionOfMethods
    {
        /// <summary>
        /// A whole number from min up to, but not including, max.
        /// </summary>
        public static int RandomNumber(int min, int max)
        {
            return MainDatabase.random.Next(min, max);
        }

        /// <summary>
        /// A number from 0 up to, but not including, 1.
        /// </summary>
        public static double RandomRationalNumber()
        {
            return MainDatabase.random.NextDouble();
        }

        /// <summary>
        /// The texture's pixels indexed [x, y].
        /// </summary>
        public static Color[,] TextureTo2DArray(Texture2D texture)
        {
            Color[] colors1D = new Color[texture.Width * texture.Height];
            texture.GetData(colors1D);

            Color[,] colors2D = new Color[texture.Width, texture.Height];
            for (int x = 0; x < texture.Width; x++)
            {
                for (int y = 0; y < texture.Height; y++)
                {
                    colors2D[x, y] = colors1D[x + y * texture.Width];
                }
            }

            return colors2D;
        }

        /// <summary>
        /// True when an opaque pixel of the first texture, placed by mat1, lands on an opaque pixel
        /// of the second, placed by mat2.
        /// </summary>
        public static bool TexturesCollide(Color[,] tex1, Matrix mat1, Color[,] tex2, Matrix mat2)
        {
            // Each pixel of the first texture is carried into the second texture's own space.
            Matrix mat1to2 = mat1 * Matrix.Invert(mat2);

            int width1 = tex1.GetLength(0);
            int height1 = tex1.GetLength(1);
            int width2 = tex2.GetLength(0);
            int height2 = tex2.GetLength(1);

            for (int x1 = 0; x1 < width1; x1++)
            {
                for (int y1 = 0; y1 < height1; y1++)
                {
                    if (tex1[x1, y1].A > 0)
                    {
                        Vector2 pos2 = Vector2.Transform(new Vector2(x1, y1), mat1to2);
                        int x2 = (int)pos2.X;
                        int y2 = (int)pos2.Y;

                        if (x2 >= 0 && x2 < width2 && y2 >= 0 && y2 < height2)
                        {
                            if (tex2[x2, y2].A > 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
