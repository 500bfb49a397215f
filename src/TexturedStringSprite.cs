/*
 * Draws a line of text in one fixed sprite font through the engine's 2D draw event and can fade it
 * out by lowering alpha one step per game update. The visible flag guards registration, so the
 * draw handler is added or removed at most once per show cycle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using OpenSea.Constants;

namespace OpenSea
{
    class TexturedStringSprite
    {
        private SpriteFont font = null;
        string text = null;
        Vector2 position;
        byte alpha = 255;
        bool visible = false;

        public byte Alpha
        {
            get { return alpha; }
            set { alpha = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public TexturedStringSprite(int x, int y, string text)
        {
            this.InitDataMembers(x, y, text);
            this.RegisterEvents();
        }

        private void InitDataMembers(int x, int y, string text)
        {
            visible = false;
            alpha = 255;
            this.text = text;
            position = new Vector2(x, y);
            // Every instance loads the same font asset, whatever its text.
            font = ContentConsts.theContentManager.Load<SpriteFont>("Font textures/Texture");
        }

        public void RegisterEvents()
        {
            if (!visible)
            {
                Engine.Draw2D += new Engine.DelegateDraw2D(Engine_Draw2D);
                visible = true;
            }
        }

        public void KillEvents()
        {
            if (visible)
            {
                Engine.Draw2D -= new Engine.DelegateDraw2D(Engine_Draw2D);
                visible = false;
            }
        }

        void Engine_Draw2D(SpriteBatch spriteBatch)
        {
            // The colour is white, so the text keeps its glyph colours and fades through alpha.
            spriteBatch.DrawString(font, text, position, new Color(255, 255, 255, (int)alpha));
        }


        /// <summary>
        /// Each call adds another fade handler, so alpha drops once per subscribed handler per
        /// update; with one handler a full fade takes 255 updates.
        /// </summary>
        public void SetToDisappearing()
        {
            Engine.GameUpdated += new Engine.DelegateGameUpdated(Engine_GameUpdated);
        }

        private void Engine_GameUpdated()
        {
            if (alpha > 0)
                alpha--;
            else
            {
                // At zero the text stops drawing and alpha goes back to 255, so a later
                // RegisterEvents shows it fully opaque again.
                this.KillEvents();
                alpha = 255;
                Engine.GameUpdated -= new Engine.DelegateGameUpdated(Engine_GameUpdated);
            }
        }
    }
}
