/*
 * Spawns a pool of ten ExplosionParticle objects at one point and watches them through
 * Engine.GameUpdated. It drops each particle once that particle reports Passive, and when the list
 * is empty it releases the list and unsubscribes itself.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using OpenSea.Constants;

namespace OpenSea
{
    class Explosion
    {
        #region Variables Declaration
        
        List<ExplosionParticle> explosionParticles;
        
        #endregion
        
        #region Properties


        #endregion
        
        #region Constructors

        public Explosion(int x, int y)
		{
            InitDataMembers(x,y);
            RegisterEvents();


        }
        #endregion 

        #region Other Methods

        //INITIALIZING
        private void InitDataMembers(int x, int y)
        {
            explosionParticles = new List<ExplosionParticle>();
            for (int i = 0; i < 10; i++)//initiate explosions (pool)
            {
                explosionParticles.Add(new ExplosionParticle(x,y));
            }
        }

        //REGISTERING

        //start
        private void RegisterEvents()
        {
            Engine.GameUpdated += Update;
        }
        
        //end
        private void KillEvents()
        {
            Engine.GameUpdated -= Update;
        }

        private void Update()
        {
            if (explosionParticles.Count > 0)
            {
                // At most one passive particle is removed per frame; the break leaves the foreach
                // right after Remove, because a List cannot go on being enumerated once it has
                // been changed.
                foreach (ExplosionParticle i in explosionParticles)
                {
                    if (i.Passive)
                    {
                        explosionParticles.Remove(i);
                        break;
                    }
                    
                }
                
            }
            else
            {
                // Runs once the last particle is gone; unsubscribing here ends the updates, so
                // Update never reads the null list.
                explosionParticles = null;
                KillEvents();
            }
            
        }

        #endregion

    }
}
