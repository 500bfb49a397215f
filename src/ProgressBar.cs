/*
 * Draws a horizontal bar from three sprites, a left cap, a middle strip and a right cap, placed
 * edge to edge starting at (x, y). The fill changes by narrowing or widening the middle through
 * its WidthLimit. The right cap moves by the same amount, so it stays attached to the middle's
 * end.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    class ProgressBar
    {
        Sprite leftSide;
        Sprite middle;
        Sprite rightSide;
        public ProgressBar(string leftSideLoc, string rightSideLoc,
            string middleLoc, int x, int y)
        {
            leftSide = new Sprite(x, y, leftSideLoc, 0.05f);
            middle = new Sprite(x + leftSide.SpriteTexture.Width, y,
                middleLoc, 0.05f);
            rightSide = new Sprite(x + leftSide.SpriteTexture.Width +
                middle.SpriteTexture.Width, y, rightSideLoc, 0.05f);
        }

        /// <summary>
        /// Each step is 2 pixels; the overloads taking num move 2·num at once.
        /// </summary>
        public void Decrease()
        {
            middle.WidthLimit -= 2;
            rightSide.X -= 2;
        }
        public void Decrease(int num)
        {
            middle.WidthLimit -= 2*num;
            rightSide.X -= 2*num;
        }
        public void Increase()
        {
            middle.WidthLimit += 2;
            rightSide.X += 2;
        }
        public void Increase(int num)
        {
            middle.WidthLimit += 2*num;
            rightSide.X += 2*num;
        }
        public void SetToZero()
        {
            middle.WidthLimit = 0;
            rightSide.X = leftSide.X + leftSide.SpriteTexture.Width;
        }
        /// <summary>
        /// Full width is 200 pixels, so 100 single Increase calls go from SetToZero to SetToMax.
        /// The right cap is placed from the left cap's edge, not from its current x.
        /// </summary>
        public void SetToMax()
        {
            middle.WidthLimit = 200;
            rightSide.X = leftSide.X + leftSide.SpriteTexture.Width;
            rightSide.X += 200;
        }
        public void Hide()
        {
            leftSide.Hide();
            middle.Hide();
            rightSide.Hide();
        }
        public void Show()
        {
            leftSide.Show();
            middle.Show();
            rightSide.Show();
        }
    }
}
