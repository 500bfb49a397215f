/*
 * Fades the screen to black and back using one shared full-screen sprite whose alpha is changed on
 * each game update. Fade raises the alpha from 0 to 255 in steps of 5. It then sets Faded to true
 * and switches to lowering the alpha back to 0, after which Faded returns to false. FadeFromBlack
 * starts at 255 and only lowers it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace OpenSea
{
    static class FadeScene
    {
        static Sprite blackScreen;
        /// <summary>
        /// A copy of the sprite's alpha, kept here so the steps of 5 can be counted and compared.
        /// </summary>
        static byte blackScreenAlphaValue;
        /// <summary>
        /// True only between the end of the fade-in and the end of the fade-out. This gives callers
        /// a short window to swap the scene while the screen is black.
        /// </summary>
        static bool faded;




        public static bool Faded
        { 
            get { return faded;}
            set { faded = value;}
        }


        /// <summary>
        /// Runs before the class is first used, so the sprite already exists when Fade or
        /// FadeFromBlack is called.
        /// </summary>
        static FadeScene()
        {
            blackScreen = new Sprite(0, 0, "Sprites/scenes/blackScreen", 0.04f, (byte)Sprite.Type.alphaed);
            blackScreen.Hide();
        }


        public static void Fade()
        {
            TownScene.FreezeSubinterface = true;
            blackScreenAlphaValue = 0;
            blackScreen.AlphaValue = blackScreenAlphaValue;
            blackScreen.Show();
            Engine.GameUpdated += FadeInUpdate;
        }
        
        
        public static void FadeFromBlack()
        {
            blackScreenAlphaValue = 255;
            blackScreen.AlphaValue = blackScreenAlphaValue;
            blackScreen.Show();
            Engine.GameUpdated += FadeOutUpdate;
        }
        
        
        static void FadeInUpdate()
        {
            if (blackScreenAlphaValue < 255)
            {
                // 255 = 51 × 5, so the alpha lands exactly on 255 and the byte never wraps.
                blackScreenAlphaValue += 5;
                blackScreen.AlphaValue = blackScreenAlphaValue;
            }
            else
            {
                Engine.GameUpdated -= FadeInUpdate;
                // Switching handlers here makes the screen fade back out right away, without any
                // extra call.
                Engine.GameUpdated += FadeOutUpdate;
                faded = true;
            }
        }
       
       
        static void FadeOutUpdate()
        {
            if (!(blackScreenAlphaValue > 255 ||blackScreenAlphaValue  == 0))
            {
                blackScreenAlphaValue -= 5;
                blackScreen.AlphaValue = blackScreenAlphaValue;
            }
            // Because all steps are multiples of 5 starting from 0 or 255, the alpha lands exactly
            // on 0 here.
            if (blackScreenAlphaValue  == 0)
            {
                blackScreen.AlphaValue = 0;
                blackScreenAlphaValue  = 0;
                Engine.GameUpdated -= FadeOutUpdate;
                faded = false;
            }
        }
    }
}
