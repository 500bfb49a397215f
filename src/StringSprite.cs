/*
 * Draws a line of text each frame by subscribing a draw method to Engine.Draw2D while it is shown.
 * drawType is chosen in the constructor and never changes. Type 0 draws with the stored color as
 * given. Type 1 draws with that color's RGB and the separate AlphaValue, so the text can fade.
 * Show and Hide add or remove the handler matching that type, and the visible flag prevents double
 * subscription.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace OpenSea
{/// <summary>
/// Класс, отображающий строку
/// </summary>
    class StringSprite
    {
        SpriteFont font;
        Vector2 position;
        Color color;
        String text;
        bool visible;
        /// <summary>
        /// Only DrawWithAlpha reads this. The five-argument constructor does not set it, so it
        /// stays 0 there and has no effect.
        /// </summary>
        protected byte alphaValue;
        /// <summary>
        /// Fixed at construction, so Hide always removes the same handler that Show added. Values
        /// other than 0 and 1 subscribe nothing but still set visible.
        /// </summary>
        byte drawType;


        #region свойства
        /// <summary>
        /// The position is stored as a Vector2, so X and Y getters truncate any fractional part.
        /// </summary>
        public int X
        {
            get { return (int)position.X; }
            set { position.X = value; }
        }
        public int Y
        {
            get { return (int)position.Y; }
            set { position.Y = value; }
        }
        public SpriteFont Font
        {
            get { return font; }
            set { font = value; }
        }
        public Color TextColor
        {
            get { return color; }
            set { color = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public byte AlphaValue
        {
            get { return alphaValue; }
            set { alphaValue = value; }
        }
        #endregion

        /// <summary>
        /// Both InitDataMembers leave visible false, so Show() really subscribes the draw handler.
        /// </summary>
        public StringSprite(int x, int y, string text, SpriteFont font, Color color)
        {
            InitDataMembers(x, y, text, font, color);
            Show();
        }

        public StringSprite(int x, int y, string text, SpriteFont font, Color color, byte drawType)
        {
            InitDataMembers(x, y, text, font, color, drawType);
            Show();
        }


        /// <summary>
        /// Gives mode 0. Text is drawn with the color exactly as passed, including its own alpha.
        /// </summary>
        private void InitDataMembers(int x, int y, string text, SpriteFont font, Color color)
        {
            drawType = 0;
            visible = false;
            position = new Vector2(x, y);
            this.text = text;
            this.font = font;
            this.color = color;
        }

        private void InitDataMembers(int x, int y, string text, SpriteFont font, Color color, byte drawType)
        {
            this.drawType = drawType;
            // Text starts at 225 out of 255, slightly translucent.
            alphaValue = 225;
            visible = false;
            position = new Vector2(x, y);
            this.text = text;
            this.font = font;
            this.color = new Color(color.R, color.G, color.B, this.alphaValue);
        }
        public void Show()
        {
            // Without this guard, a second Show would add the handler twice, drawing the text
            // twice and needing two Hide calls to stop it.
            if (visible == false)
            {
                switch (drawType)
                {
                    case 0:
                        Engine.Draw2D += Draw;
                        break;
                    case 1:
                        Engine.Draw2D += DrawWithAlpha;
                        break;
                }
                
                visible = true;
            }
        }
        public void Hide()
        {
            if (visible == true)
            {
                switch (drawType)
                {
                    case 0:
                        Engine.Draw2D -= Draw;
                        break;
                    case 1:
                        Engine.Draw2D -= DrawWithAlpha;
                        break;
                }
                visible = false;
            }
        }
        /// <summary>
        /// Layer depth 0.05 is shared by both draw methods, so both text modes sort the same way
        /// against other sprites.
        /// </summary>
        void Draw(SpriteBatch spriteBatch) //рисующий метод
        {
            spriteBatch.DrawString(font, text, position, color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.05f);
        }

        void DrawWithAlpha(SpriteBatch spriteBatch)
        {
            // The color is rebuilt on every draw so changes to AlphaValue take effect at once.
            spriteBatch.DrawString(font, text, position, 
                new Color(color.R, color.G, color.B, alphaValue),
                0, Vector2.Zero, 1f, SpriteEffects.None, 0.05f);
        }
        
    }
}
