using Microsoft.Xna.Framework;

namespace OpenSea
{
    /// <summary>
    /// One mark of the player ship's wake, left at a point of the battle's world. It fades out
    /// and then takes itself off the update and the camera pass; Passive then turns true, so its
    /// owner can drop it.
    /// </summary>
    class WaterTrackParticle
    {
        Sprite trackSprite;
        bool passive;

        public bool Passive
        {
            get { return passive; }
        }

        public WaterTrackParticle(int x, int y)
        {
            InitDatamembers(x, y);
            RegisterEvents();
        }

        private void InitDatamembers(int x, int y)
        {
            // Camera sprite (draw type 3) on a layer behind the hulls (0.09), so the wake trails
            // under the ship.
            trackSprite = new Sprite(x, y, "Particles/waterTrack", 0.1f, 3);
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
            // Two alpha steps per update, so a mark fades in about 125 updates; it stops at 2 or
            // below, so the byte never wraps.
            if (trackSprite.AlphaValue > 2)
            {
                trackSprite.AlphaValue -= 2;
            }
            else
            {
                trackSprite.Hide();
                KillEvents();
                passive = true;
            }
        }
    }
}
