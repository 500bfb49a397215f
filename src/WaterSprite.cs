using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using OpenSea.Constants;

namespace OpenSea
{
    /// <summary>
    /// One sea tile of the battle, drawn in the camera's first pass (DrawImmediate2D) so every
    /// other battle sprite lies on top of it. Its top-left corner sits at the given world point.
    /// </summary>
    class WaterSprite
    {
        Texture2D image;
        Vector2 position;
        bool visible;

        public WaterSprite(int x, int y, string assetName)
        {
            position = new Vector2(x, y);
            image = ContentConsts.theContentManager.Load<Texture2D>(assetName);
            visible = false;
        }

        /// <summary>
        /// The visible flag keeps a second battle from subscribing the tile twice.
        /// </summary>
        public void Show()
        {
            if (!visible)
            {
                Engine.DrawImmediate2D += new Engine.DelegateDrawImmediate2D(Draw);
                visible = true;
            }
        }

        private void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(image, position, Color.White);
        }
    }
}
