/*
 * Animates one short-lived explosion particle. A sprite is placed at a random offset near the
 * given point, with a random starting scale and rotation. The particle then updates itself on
 * every Engine.GameUpdated event. Its scale grows quickly to twice its start, then shrinks slowly,
 * while its alpha drops by a random amount each update. Once alpha is 5 or less, it hides the
 * sprite, unsubscribes and marks itself passive.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace OpenSea
{
    class ExplosionParticle
    {
        Sprite particleSprite;
        /// <summary>
        /// Held as a byte and subtracted from AlphaValue, so the &gt; 5 check in Update prevents
        /// wrapping below zero only while the rate is at most 5.
        /// </summary>
        byte vanishingRate;
        float targetScale;
        bool passive;
        /// <summary>
        /// Latches once the target scale is reached, so shrinking never restarts growth.
        /// </summary>
        bool stopGrowing;

        #region свойства
        /// <summary>
        /// After the sprite is hidden, an owner can read this flag to drop the particle.
        /// </summary>
        public bool Passive
        {
            get { return passive; }
            set { passive = value; }
        }
        #endregion

        public ExplosionParticle(int x, int y)
        {
            InitDatamembers(x, y);
            RegisterEvents();
        }

        private void InitDatamembers(int x, int y)
        {
            stopGrowing = false;
            passive = false;
            particleSprite = new Sprite(x + CollectionOfMethods.RandomNumber(0, 20), y + CollectionOfMethods.RandomNumber(0, 20), 
                "Particles/explosion", 0.06f, (byte)Sprite.Type.alphaedWithRotation,
                0.4f*(float)CollectionOfMethods.RandomRationalNumber(), MathHelper.TwoPi*(float)CollectionOfMethods.RandomRationalNumber());
            // Example: a start scale of 0.2 gives a target of 0.4, which takes 40 updates at
            // +0.005 each.
            targetScale = particleSprite.Scale*2;
            // Alpha fades by 1 to 4 per update.
            vanishingRate = (byte)CollectionOfMethods.RandomNumber(1, 5);
        }

        private void RegisterEvents()
        {
            Engine.GameUpdated += Update;
        }

        private void KillEvents()
        {
            Engine.GameUpdated -= Update;
        }

        private void Update()
        {
            if (particleSprite.Scale >= targetScale && stopGrowing == false)
            {
                stopGrowing = true;
            }
            if (particleSprite.Scale < targetScale && stopGrowing == false)
            {
                particleSprite.Scale += 0.005f;
            }
            else
            {
                if (particleSprite.Scale > 0)
                {
                    particleSprite.Scale -= 0.0005f;
                }
            }
            // Fading and scaling run at the same time. Whichever ends first, the particle ends
            // only when the fade is finished.
            if (particleSprite.AlphaValue > 5)
            {
                particleSprite.AlphaValue -= vanishingRate;
            }
            else
            {
                particleSprite.Hide();
                KillEvents();
                passive = true;
            }
        }
    }
}
