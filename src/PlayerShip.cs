/*
 * Drives the player's ship on the 2D sea. Once Show registers UpdateHandler on Engine.GameUpdated,
 * each game update runs these steps in order: move along the heading, steer with the arrow keys,
 * fire three-ball broadsides on A or D, drop wake particles, and check for sinking. All state is
 * static and shared. Stats come from MainDatabase.PlayerShip, shots go into
 * MainDatabase.Cannonballs.cannonBalls, ammunition is taken from MainDatabase.CargoGoods, and the
 * reload and health bars live in GameInterface. Hide resets position, speed and reloads and
 * unregisters the handler, and the active flag keeps the handler from being registered twice.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

using OpenSea.Constants;
namespace OpenSea
{
    static class PlayerShip
    {
        private static Sprite sprite;
        private static Vector2 velocity;
        /// <summary>
        /// Milliseconds of game time since the last wake particle, compared against interval.
        /// </summary>
        private static float timer;
        private static readonly float interval;
        private static float speed;
        private static int health;
        private static byte fireWaitLeft;
        private static byte fireWaitRight;
        private static bool stopFiringLeft;
        private static bool stopFiringRight;
        /// <summary>
        /// Set by Conn. While it is true, Move adds no acceleration.
        /// </summary>
        private static bool turning;

        private static List<WaterTrackParticle> trackList;

        //Data
        public static Vector2 Position { get { return sprite.Position; } set { sprite.Position = value; } }
        /// <summary>
        /// Moves the texture centre to the origin, rotates by the heading, then translates to the
        /// sprite position. This maps texture coordinates to world space; a 64-wide texture, for
        /// example, is first shifted by −32.
        /// </summary>
        public static Matrix PlayerShipMatrix { get { return Matrix.CreateTranslation(-(sprite.SpriteTexture.Width / 2), -(sprite.SpriteTexture.Height / 2), 0) * Matrix.CreateRotationZ(sprite.Rotation) * Matrix.CreateTranslation(sprite.X, sprite.Y, 0); } }
        public static float Rotation { get { return sprite.Rotation; } set { sprite.Rotation = value; } }
        public static int Health { get { return health; } set { health = value; } }
        public static float Speed { get { return speed; } set { speed = value; } }
        /// <summary>
        /// The reload counters, where 100 means ready.
        /// </summary>
        public static byte FireWaitLeft { get { return fireWaitLeft; } set { fireWaitLeft = value; } }
        public static byte FireWaitRight { get { return fireWaitRight; } set { fireWaitRight = value; } }
        public static Sprite ShipSprite { get { return sprite; } set { sprite = value; } }
        public static bool StopFiringLeft { get { return stopFiringLeft; } set { stopFiringLeft = value; } }
        public static bool StopFiringRight { get { return stopFiringRight; } set { stopFiringRight = value; } }

        /// <summary>
        /// Runs once, when the class is first used. Health takes whatever
        /// MainDatabase.PlayerShip.maxHealth holds at that moment. That is 0 unless a
        /// ChangePlayerShipTo method ran first, and CheckHealth treats 0 as sunk. The sprite stays
        /// hidden until Show is called.
        /// </summary>
        static PlayerShip()
        {
            active = false;
            turning = false;
            timer = 0.0f;
            interval = 10f;
            trackList = new List<WaterTrackParticle>();

            speed = 1.4f;
            fireWaitLeft = 100;
            stopFiringLeft = false;

            fireWaitRight = 100;
            stopFiringRight = false;

            health = MainDatabase.PlayerShip.maxHealth;
            velocity = Vector2.Zero;
            sprite = new Sprite(0, 0, @"Textures/ship", 0.09f, 3);
            sprite.Hide();
        }
 
        /// <summary>
        /// The active guard means repeated Show calls add the handler only once.
        /// </summary>
        private static void RegisterEvents()
        {
            if (!active)
            {
                Engine.GameUpdated += UpdateHandler;
                active = true;
            }
        }

        public static void KillEvents()
        {
            if (active)
            {
                Engine.GameUpdated -= UpdateHandler;
                active = false;
            }
        }

        private static bool active;
        /// <summary>
        /// Move runs before Conn, so acceleration depends on the turning flag from the previous
        /// update.
        /// </summary>
        private static void UpdateHandler()
        {
            Move();
            Conn();
            Fire();
            AddWaterTrack();
            CheckHealth();
        }

        /// <summary>
        /// Velocity is speed along the heading, with rotation 0 pointing up. Speed is then
        /// multiplied by half the angle between the heading and antiWindDirection. At an angle of 2
        /// the factor is 1, so speed holds steady. A smaller angle shrinks speed toward the 1.4
        /// floor, and a larger angle grows it toward maxSpeed.
        /// </summary>
        private static void Move()
        {
            velocity.X = speed * (float)Math.Sin(sprite.Rotation);
            velocity.Y = -speed * (float)Math.Cos(sprite.Rotation);
            sprite.Position += velocity;

            if (turning == false)
            {
                speed += MainDatabase.PlayerShip.accelerationRate;
            }

            // Takes the shorter way around the circle. With rotation 6.0 and wind 1.3, the raw gap
            // of 4.7 exceeds π, so the else branch uses 2π − 4.7 ≈ 1.58, giving a factor of about
            // 0.79.
            if (Math.Abs(sprite.Rotation - MainDatabase.Nature.antiWindDirection) <= MathHelper.Pi)
            {
                float dif = Math.Abs(sprite.Rotation - MainDatabase.Nature.antiWindDirection);

                speed *= dif * 0.5f;
            }
            else
            {
                float dif = MathHelper.TwoPi - Math.Abs(sprite.Rotation - MainDatabase.Nature.antiWindDirection);

                speed *= dif * 0.5f;
            }

            // Speed never stays below 1.4, even after being multiplied by zero when sailing
            // straight along antiWindDirection.
            if (Math.Abs(speed) < 1.4f)
            {
                speed = 1.4f;
            }

            // The cap is applied after the floor, so a maxSpeed below 1.4, including an unset 0,
            // wins.
            if (speed > MainDatabase.PlayerShip.maxSpeed)
            {
                speed = MainDatabase.PlayerShip.maxSpeed;
            }
        }

        /// <summary>
        /// Right takes precedence when both arrow keys are held, and a sunk ship cannot steer.
        /// </summary>
        private static void Conn()
        {
            if (Keyboard.GetState().IsKeyDown(Keys.Right) && health > 0)
            {
                TurnRight();
                turning = true;
            }
            else if (Keyboard.GetState().IsKeyDown(Keys.Left) && health > 0)
            {
                TurnLeft();
                turning = true;
            }
            else
            {
                turning = false;
            }
        }

        /// <summary>
        /// A fires the left battery and D the right; A wins if both are held. A broadside costs 3
        /// balls, so at least 3 must remain.
        /// </summary>
        private static void Fire()
        {
            // Ammunition Check
            if (MainDatabase.CargoGoods.cannonballsQuantity < 3)
            {
                GameInterface.RightCannonsBar.SetToZero();
                GameInterface.LeftCannonsBar.SetToZero();
            }

            if (Keyboard.GetState().IsKeyDown(Keys.A) && health > 0)
            {
                if (MainDatabase.CargoGoods.cannonballsQuantity > 2)
                {
                    FireCannonBallLeft();
                }
            }
            else if (Keyboard.GetState().IsKeyDown(Keys.D) && health > 0)
            {
                if (MainDatabase.CargoGoods.cannonballsQuantity > 2)
                {
                    FireCannonBallRight();
                }
            }

            // Reload tick. The counter is a byte, and the bar rises in step with it until it
            // reaches exactly 100; a locked battery at 100 (a sunk ship) stays there.
            if (stopFiringLeft == true && fireWaitLeft < 100)
            {
                // After a broadside the counter climbs from 0 back to 100 over 100 updates, one
                // step per update.
                fireWaitLeft++;
                GameInterface.LeftCannonsBar.Increase();

                if (fireWaitLeft == 100)
                {
                    stopFiringLeft = false;
                }
            }

            if (stopFiringRight == true && fireWaitRight < 100)
            {
                fireWaitRight++;
                GameInterface.RightCannonsBar.Increase();
                if (fireWaitRight == 100)
                {
                    stopFiringRight = false;
                }
            }
        }

        /// <summary>
        /// Drops a wake particle about every interval ms of game time, and none once the ship is
        /// sunk. Particles that have faded out are dropped from the list first.
        /// </summary>
        private static void AddWaterTrack()
        {
            // ContentConsts.gameTimeMilliseconds is added once per update.
            timer += ContentConsts.gameTimeMilliseconds;
            if (timer > interval && health > 0)
            {
                trackList.RemoveAll(track => track.Passive);
                trackList.Add(new WaterTrackParticle(sprite.X, sprite.Y));
                timer = 0.0f;
            }
        }

        /// <summary>
        /// Runs every update while health ≤ 0. Move computes velocity before it floors speed, so
        /// resetting speed to 0 here each update keeps a sunk ship still. Both ships' batteries are
        /// locked.
        /// </summary>
        private static void CheckHealth()
        {
            if (health <= 0)
            {
                GameInterface.ShowGameOver();
                speed = 0f;
                EnemyShip.Speed = 0f;

                EnemyShip.StopFiringLeft = true;
                EnemyShip.StopFiringRight = true;

                GameInterface.HealthBar.Hide();
                GameInterface.LeftCannonsBar.Hide();
                GameInterface.RightCannonsBar.Hide();
                GameInterface.Stat.Hide();

                stopFiringLeft = true;
                stopFiringRight = true;
            }
        }

        /// <summary>
        /// Fires three balls from points 20 units to the ship's left: one abeam the centre, one 20
        /// forward and one 20 aft, each offset rotated by the heading. All three share one velocity
        /// of 10 units along heading − 1.4 rad. At rotation 0 that is about (−9.85, −1.70):
        /// leftward and slightly forward.
        /// </summary>
        private static void FireCannonBallLeft()
        {
            if (stopFiringLeft == false)
            {
                Vector2 vel;

                vel = new Vector2((float)Math.Sin(sprite.Rotation - 1.4f), -(float)Math.Cos(sprite.Rotation - 1.4f)) * 10;
                var pos = sprite.Position + Vector2.Transform(new Vector2(-20, 0), Matrix.CreateRotationZ(sprite.Rotation));
                var cannonBall = new Cannonball(pos, vel);

                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);

                vel = new Vector2((float)Math.Sin(sprite.Rotation - 1.4f), -(float)Math.Cos(sprite.Rotation - 1.4f)) * 10;
                pos = sprite.Position + Vector2.Transform(new Vector2(-20, 20), Matrix.CreateRotationZ(sprite.Rotation));
                cannonBall = new Cannonball(pos, vel);

                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);

                vel = new Vector2((float)Math.Sin(sprite.Rotation - 1.4f), -(float)Math.Cos(sprite.Rotation - 1.4f)) * 10;
                pos = sprite.Position + Vector2.Transform(new Vector2(-20, -20), Matrix.CreateRotationZ(sprite.Rotation));
                cannonBall = new Cannonball(pos, vel);

                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);

                // Starts the reload and locks this side until Fire has counted back up to 100.
                fireWaitLeft = 0;
                GameInterface.LeftCannonsBar.SetToZero();

                stopFiringLeft = true;
                MainDatabase.CargoGoods.cannonballsQuantity -= 3;
            }
        }

        /// <summary>
        /// The right-side mirror of FireCannonBallLeft. It fires along heading − 1.65 + π, which is
        /// about heading + 1.49; at rotation 0 the velocity is about (9.97, −0.79).
        /// </summary>
        private static void FireCannonBallRight()
        {
            if (stopFiringRight == false)
            {
                Vector2 vel;
                vel = new Vector2((float)Math.Sin(sprite.Rotation - 1.65f + (float)Math.PI), -(float)Math.Cos(sprite.Rotation - 1.65f + (float)Math.PI)) * 10;
                var pos = sprite.Position + Vector2.Transform(new Vector2(20, 0), Matrix.CreateRotationZ(sprite.Rotation));
                var cannonBall = new Cannonball(pos, vel);

                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);

                vel = new Vector2((float)Math.Sin(sprite.Rotation - 1.65f + (float)Math.PI), -(float)Math.Cos(sprite.Rotation - 1.65f + (float)Math.PI)) * 10;
                pos = sprite.Position + Vector2.Transform(new Vector2(20, 20), Matrix.CreateRotationZ(sprite.Rotation));
                cannonBall = new Cannonball(pos, vel);

                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);

                vel = new Vector2((float)Math.Sin(sprite.Rotation - 1.65f + (float)Math.PI), -(float)Math.Cos(sprite.Rotation - 1.65f + (float)Math.PI)) * 10;
                pos = sprite.Position + Vector2.Transform(new Vector2(20, -20), Matrix.CreateRotationZ(sprite.Rotation));
                cannonBall = new Cannonball(pos, vel);

                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);

                fireWaitRight = 0;
                GameInterface.RightCannonsBar.SetToZero();

                stopFiringRight = true;
                MainDatabase.CargoGoods.cannonballsQuantity -= 3;
            }
        }

        /// <summary>
        /// Each update turns the ship 0.02 rad and wraps the rotation to stay within 0–2π. Each
        /// turning update also cuts speed by 1%.
        /// </summary>
        private static void TurnRight()
        {
            sprite.Rotation += 0.02f;
            if (sprite.Rotation > MathHelper.TwoPi)
            {
                sprite.Rotation -= MathHelper.TwoPi;
            }

            speed *= 0.99f;
        }

        private static void TurnLeft()
        {
            sprite.Rotation -= 0.02f;
            if (sprite.Rotation < 0)
            {
                sprite.Rotation += MathHelper.TwoPi;
            }
            
            speed *= 0.99f;
        }

        /// <summary>
        /// The GameInterface bars are touched only when LeftCannonsBar exists. Reload counters are
        /// set to full with firing locked, the ship returns to the origin facing up, and the
        /// handler is unregistered.
        /// </summary>
        public static void Hide()
        {
            if (GameInterface.LeftCannonsBar != null)
            {
                GameInterface.RightCannonsBar.SetToMax();
                GameInterface.LeftCannonsBar.SetToMax();

                GameInterface.LeftCannonsBar.Hide();
                GameInterface.RightCannonsBar.Hide();
                GameInterface.HealthBar.Hide();
                GameInterface.Stat.Hide();
            }


            fireWaitLeft = 100;
            fireWaitRight = 100;
            stopFiringLeft = true;
            stopFiringRight = true;

            sprite.X = 0;
            sprite.Y = 0;
            sprite.Rotation = 0;
            sprite.Hide();
            speed = 0;
            KillEvents();
        }

        /// <summary>
        /// Unlocks both batteries. The counters are already 100 from Hide or the static
        /// constructor, so the ship can fire at once.
        /// </summary>
        public static void Show()
        {
            MainDatabase.is2DCameraActive = true;
            sprite.Show();
            stopFiringLeft = false;
            stopFiringRight = false;

            GameInterface.LeftCannonsBar.Show();
            GameInterface.RightCannonsBar.Show();
            GameInterface.HealthBar.Show();
            GameInterface.Stat.Show();
            RegisterEvents();
        }
    }
}
