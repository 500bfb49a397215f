/*
 * Runs one computer-controlled enemy ship as static state: its hull sprite, two cannon-range
 * sprites fixed to its sides, speed, health and a battle state chosen when it appears. Show picks
 * the battle state from crew, health and cannon comparisons, then hooks UpdateHandler onto
 * Engine.GameUpdated. Each update moves the ship, tests for hull contact with the player, fires
 * broadsides when the player overlaps a range, repositions the ranges and checks for sinking.
 * Contact opens the boarding window and sinking opens the booty window; either one resets the ship
 * and unhooks the handler until Show runs again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using OpenSea.Constants;

namespace OpenSea
{
    static class EnemyShip
    {
        static Sprite sprite;
        static Sprite cannonsRangeLeft;
        static Sprite cannonsRangeRight;

        /// <summary>
        /// direction is scratch space for Move's steering; velocityRunningAway holds the per-update
        /// step used in battle state 2.
        /// </summary>
        static Vector2 direction, velocityRunningAway;
        static float speed;

        static int health;

        static byte battleState; //BattleState 1 - their crew is bigger than ours
        //BattleState 0 - they have more health or stronger cannons
        //BattleState 2 - we are stronger, they run away downwind

        static byte fireWaitLeft;
        /// <summary>
        /// Per-side count of updates since that side last fired; it only advances while the
        /// matching stop flag is set.
        /// </summary>
        static byte fireWaitRight;
        static bool stopFiringLeft;
        static bool stopFiringRight;
        /// <summary>
        /// Per-pixel colour grids of the range, player and enemy textures, taken once in the static
        /// constructor and reused by every collision test.
        /// </summary>
        static Color[,] rangeLeftColorArray, rangeRightColorArray, playerShipColorArray, enemyShipColorArray;

        /// <summary>
        /// Keeps UpdateHandler from being subscribed twice, or removed when it is not subscribed.
        /// </summary>
        static bool active;

        public static byte BattleState
        {
            get { return battleState; }
            set { battleState = value; }
        }
        public static Sprite ShipSprite
        {
            get { return sprite; }
            set { sprite = value; }
        }
        public static int Health
        {
            get { return health; }
            set { health = value; }
        }
        public static bool StopFiringRight
        {
            get { return stopFiringRight; }
            set { stopFiringRight = value; }
        }
        public static bool StopFiringLeft
        {
            get { return stopFiringLeft; }
            set { stopFiringLeft = value; }
        }
        public static float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        /// <summary>
        /// Pairs with KillEvents. A new delegate to the same static method compares equal, so the
        /// -= there removes the one added here.
        /// </summary>
        private static void RegisterEvents()
        {
            if (!active)
            {
                Engine.GameUpdated += new Engine.DelegateGameUpdated(UpdateHandler);
                active = true;
            }
        }
        private static void KillEvents()
        {
            if (active)
            {
                Engine.GameUpdated -= new Engine.DelegateGameUpdated(UpdateHandler);
                active = false;
            }
        }

        /// <summary>
        /// Runs on first use of the class and reads PlayerShip's position and sprite texture, so
        /// PlayerShip must be set up before anything touches EnemyShip. All sprites start hidden,
        /// and the handler is not hooked until Show.
        /// </summary>
        static EnemyShip()
        {
            active = false;

            health = MainDatabase.EnemyShip.maxHealth;

            battleState = 0;
            speed = MainDatabase.EnemyShip.maxSpeed;
            sprite = new Sprite(100, 100, "Textures/ship", 0.09f, 3);
            sprite.Hide();

            cannonsRangeLeft = new Sprite(100, 100, "Textures/enemyCannonsRangeLeft", 0.04f, 3);
            cannonsRangeLeft.Hide();

            cannonsRangeRight = new Sprite(100, 100, "Textures/enemyCannonsRangeRight", 0.04f, 3);
            cannonsRangeRight.Hide();

            direction = new Vector2(PlayerShip.Position.X, PlayerShip.Position.Y);
            velocityRunningAway = new Vector2(speed * (float)Math.Sin(sprite.Rotation), -speed * (float)Math.Cos(sprite.Rotation));

            rangeLeftColorArray = CollectionOfMethods.TextureTo2DArray(cannonsRangeLeft.SpriteTexture);
            rangeRightColorArray = CollectionOfMethods.TextureTo2DArray(cannonsRangeRight.SpriteTexture);
            playerShipColorArray = CollectionOfMethods.TextureTo2DArray(PlayerShip.ShipSprite.SpriteTexture);
            enemyShipColorArray = CollectionOfMethods.TextureTo2DArray(sprite.SpriteTexture);
        }

        /// <summary>
        /// Order matters here. Fire tests the range sprites before UpdateCannonRanges moves them,
        /// so the ranges it checks lag the hull by one update.
        /// </summary>
        private static void UpdateHandler()
        {
            Move();
            CheckForCollisionWithPlayer();
            Fire();
            UpdateCannonRanges();
            CheckHealth();
        }
        private static void Move()
        {
            float desiredAngle;
            switch (battleState)
            {
                // State 0 heads for a point 100 right of and 50 below the player. TurnToFace gets
                // Pi as its turn limit, and a wrapped difference never exceeds Pi, so the result
                // is the direct bearing from ship to target whatever angle is passed in. The step
                // is per update, not scaled by elapsed time.
                case 0:
                    direction = new Vector2(PlayerShip.Position.X + 100, PlayerShip.Position.Y + 50);
                    desiredAngle = (float)Math.Atan2(direction.Y, direction.X);
                    desiredAngle = TurnToFace(sprite.Position, direction, desiredAngle, MathHelper.Pi);
                    direction = new Vector2((float)Math.Cos(desiredAngle), (float)Math.Sin(desiredAngle));
                    sprite.Position += direction * speed * 0.6f;
                    // Atan2 measures from +X, while this sprite's forward vector is (sin r, -cos
                    // r). Subtracting 3Pi/2, the same as adding Pi/2, converts between them, so a
                    // bearing of 0 toward +X becomes rotation Pi/2.
                    sprite.Rotation = desiredAngle - (MathHelper.Pi / 2) - MathHelper.Pi;
                    break;
                // State 1 closes straight on the player's position, using the same steering as
                // state 0 with no offset.
                case 1:
                    direction = new Vector2(PlayerShip.Position.X, PlayerShip.Position.Y);
                    desiredAngle = (float)Math.Atan2(direction.Y, direction.X);
                    desiredAngle = TurnToFace(sprite.Position, direction, desiredAngle, MathHelper.Pi);
                    direction = new Vector2((float)Math.Cos(desiredAngle), (float)Math.Sin(desiredAngle));
                    sprite.Position += direction * speed * 0.6f;
                    sprite.Rotation = desiredAngle - (MathHelper.Pi / 2) - MathHelper.Pi;
                    break;
                // State 2 steps along its current rotation, then turns to antiWindDirection - Pi.
                // The step is computed before the turn, so the new heading only takes effect in
                // the next update.
                case 2:
                    velocityRunningAway.X = speed * (float)Math.Sin(sprite.Rotation);
                    velocityRunningAway.Y = -speed * (float)Math.Cos(sprite.Rotation);
                    sprite.Rotation = MainDatabase.Nature.antiWindDirection - MathHelper.Pi;
                    sprite.Position += velocityRunningAway;
                    break;

            }

            // Speed is multiplied each update by the wind angle times accelerationRate. The first
            // branch holds only when the rotation equals antiWindDirection exactly. Otherwise, a
            // gap of 0.5 rad gives 3Pi - 0.5 ≈ 8.92 as the wind angle.
            float windAngle = Math.Abs(sprite.Rotation - MainDatabase.Nature.antiWindDirection) + MathHelper.Pi;

            if (windAngle <= MathHelper.Pi)
            { speed *= (windAngle) * MainDatabase.EnemyShip.accelerationRate; }
            else
            {
                windAngle = 2f * MathHelper.Pi - Math.Abs(sprite.Rotation - MainDatabase.Nature.antiWindDirection) + MathHelper.Pi;
                speed *= (windAngle) * MainDatabase.EnemyShip.accelerationRate;
            }
            // A magnitude under 1.5 is raised to 1.5, and anything above maxSpeed is cut to it.
            if (Math.Abs(speed) < 1.5f)
            {
                speed = 1.5f;
            }

            if (speed > MainDatabase.EnemyShip.maxSpeed)
            {
                speed = MainDatabase.EnemyShip.maxSpeed;
            }
        }
        private static void CheckForCollisionWithPlayer()
        {
            // Maps texture pixels to world space: move the texture centre to the origin, turn by
            // the sprite rotation, then move to the sprite position. Fire builds the range
            // matrices the same way.
            Matrix enemyMatrix = Matrix.CreateTranslation
                (-sprite.SpriteTexture.Width / 2, -sprite.SpriteTexture.Height / 2, 0) *
                Matrix.CreateRotationZ(sprite.Rotation) *
                Matrix.CreateTranslation(sprite.X, sprite.Y, 0);

            // Per-pixel collision of the two hulls; touching starts boarding, stops this ship, puts
            // it back on its start point, as sinking does, and removes its update handler.
            if (CollectionOfMethods.TexturesCollide
                (enemyShipColorArray, enemyMatrix,
                playerShipColorArray, PlayerShip.PlayerShipMatrix))
            {
                sprite.Hide();
                speed = 0f;
                sprite.X = 100;
                sprite.Y = 100;
                sprite.Rotation = 0f;
                GameInterface.HealthBar.Hide();
                GameInterface.LeftCannonsBar.Hide();
                GameInterface.RightCannonsBar.Hide();
                GameInterface.Stat.Hide();
                
                // Both flags are set without zeroing their counters, so after the next Show each
                // wait ends when its byte counter next equals 100, wrapping past 255 if it is
                // already above.
                stopFiringLeft = true;
                stopFiringRight = true;

                WindowBoarding.Show();

                KillEvents();
            }
        }
        /// <summary>
        /// Fires a side when the player hull overlaps that side's range, then advances the reload
        /// waits. Firing sets the flag and zeroes the counter, and this same call raises it to 1,
        /// so a side fires at most once every 100 updates.
        /// </summary>
        private static void Fire()
        {
            Matrix cannonsRangeLeftMatrix = Matrix.CreateTranslation
                (-cannonsRangeLeft.SpriteTexture.Width / 2, -cannonsRangeLeft.SpriteTexture.Height / 2, 0) *
                Matrix.CreateRotationZ(cannonsRangeLeft.Rotation) *
                Matrix.CreateTranslation(cannonsRangeLeft.X, cannonsRangeLeft.Y, 0);

            //check collision of player ship with left cannon range
            if (CollectionOfMethods.TexturesCollide
                (playerShipColorArray, PlayerShip.PlayerShipMatrix,
                rangeLeftColorArray, cannonsRangeLeftMatrix))
            {
                FireCannonBallLeft();
            }

            Matrix cannonsRangeRightMatrix = Matrix.CreateTranslation
                (-cannonsRangeRight.SpriteTexture.Width / 2, -cannonsRangeRight.SpriteTexture.Height / 2, 0) *
                Matrix.CreateRotationZ(cannonsRangeRight.Rotation) *
                Matrix.CreateTranslation(cannonsRangeRight.X, cannonsRangeRight.Y, 0);

            //check collision of player ship with right cannon range
            if (CollectionOfMethods.TexturesCollide
                (playerShipColorArray, PlayerShip.PlayerShipMatrix,
                rangeRightColorArray, cannonsRangeRightMatrix))
            {
                FireCannonBallRight();
            }

            if (stopFiringLeft)
            {//wait 100 updates after last fire (left cannons)
                fireWaitLeft++;
                if (fireWaitLeft == 100)
                {
                    stopFiringLeft = false;
                }
            }
            if (stopFiringRight)
            {//wait 100 updates after last fire (right cannons)
                fireWaitRight++;
                if (fireWaitRight == 100)
                {
                    stopFiringRight = false;
                }
            }
        }
        /// <summary>
        /// Places each range sprite 100 units from the hull centre along the hull's local X axis,
        /// which is perpendicular to its heading. The left range goes on +X and the right on -X,
        /// both turned with the hull.
        /// </summary>
        private static void UpdateCannonRanges()
        {
            Vector2 translation = Vector2.Transform(new Vector2(100, 0), Matrix.CreateRotationZ(sprite.Rotation));
            cannonsRangeLeft.Position = sprite.Position + translation;
            cannonsRangeLeft.Rotation = sprite.Rotation;

            translation = Vector2.Transform(new Vector2(-100, 0), Matrix.CreateRotationZ(sprite.Rotation));
            cannonsRangeRight.Position = sprite.Position + translation;
            cannonsRangeRight.Rotation = sprite.Rotation;
        }
        /// <summary>
        /// Sinking parks the ship at (100, 100) with zero speed and rotation, hides both ships,
        /// unhooks the handler and opens the booty window in sunk mode.
        /// </summary>
        private static void CheckHealth()
        {
            if (health <= 0)
            {
                speed = 0f;
                stopFiringLeft = true;
                stopFiringRight = true;
                sprite.X = 100;
                sprite.Y = 100;
                sprite.Rotation = 0f;
                sprite.Hide();
                PlayerShip.Hide();
                KillEvents();
                WindowBooty.OpenUsingSunkMode();
            }
        }

        /// <summary>
        /// Returns currentAngle moved toward the bearing from position to faceThis by at most
        /// turnSpeed radians, wrapped into [-Pi, Pi]. For example, current 0, bearing 1.0 and
        /// turnSpeed 0.3 give 0.3.
        /// </summary>
        private static float TurnToFace(Vector2 position, Vector2 faceThis, float currentAngle, float turnSpeed)
        {
            // consider this diagram
            //         C 
            //        /|
            //      /  |
            //    /    |Y
            //  A/_____|
            //     X
            //
            // this lets us work out the angle that'll place A on C 

            // calculate X and Y 
            float x = faceThis.X - position.X;
            float y = faceThis.Y - position.Y;

            // work out the angle between them. This will place the top of the sprite on 
            // the target
            float desiredAngle = (float)Math.Atan2(y, x);

            // determine the difference between the angles
            float difference = WrapAngle(desiredAngle - currentAngle);

            // clamp that between -turnSpeed and turnSpeed
            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);

            // add that to the current and return it
            return WrapAngle(currentAngle + difference);
        }
        /// <summary>
        /// Adds or subtracts 2Pi until the angle lies in [-Pi, Pi]; for example, 4.0 becomes 4.0 -
        /// 6.283 ≈ -2.283.
        /// </summary>
        private static float WrapAngle(float radians)
        {
            while (radians < -MathHelper.Pi)
            {
                radians += MathHelper.TwoPi;
            }
            while (radians > MathHelper.Pi)
            {
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }

        /// <summary>
        /// Does nothing during the reload wait. Otherwise it fires three balls of speed 10 from
        /// local offsets (20, 0), (20, 20) and (20, -20). All three share one direction: the
        /// heading turned by Pi - 1.4 ≈ 1.74 rad, about 0.17 rad past the +X side's perpendicular.
        /// The balls go into the shared list in MainDatabase, then the wait restarts.
        /// </summary>
        private static void FireCannonBallLeft()
        {
            if (!stopFiringLeft)
            {
                Vector2 direction = new Vector2((float)Math.Sin(sprite.Rotation - 1.4f + MathHelper.Pi), -(float)Math.Cos(sprite.Rotation - 1.4f + MathHelper.Pi)) * (10);
                Vector2 position;

                Vector2 translation = Vector2.Transform(new Vector2(20, 0), Matrix.CreateRotationZ(sprite.Rotation));
                position = sprite.Position + translation;

                Cannonball cannonBall = new Cannonball(position, direction);
                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);


                direction = new Vector2((float)Math.Sin(sprite.Rotation - 1.4f + MathHelper.Pi), -(float)Math.Cos(sprite.Rotation - 1.4f + MathHelper.Pi)) * (10);

                translation = Vector2.Transform(new Vector2(20, 20), Matrix.CreateRotationZ(sprite.Rotation));
                position = sprite.Position + translation;

                cannonBall = new Cannonball(position, direction);
                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);


                direction = new Vector2((float)Math.Sin(sprite.Rotation - 1.4f + MathHelper.Pi), -(float)Math.Cos(sprite.Rotation - 1.4f + MathHelper.Pi)) * (10);

                translation = Vector2.Transform(new Vector2(20, -20), Matrix.CreateRotationZ(sprite.Rotation));
                position = sprite.Position + translation;

                cannonBall = new Cannonball(position, direction);
                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);

                fireWaitLeft = 0;
                stopFiringLeft = true;
            }
        }
        /// <summary>
        /// Mirrors the left broadside on the -X side, with offsets (-20, 0) and (-20, ±20). The
        /// heading is turned by -1.65 rad, about 0.08 rad past that side's perpendicular.
        /// </summary>
        private static void FireCannonBallRight()
        {
            if (!stopFiringRight)
            {
                Vector2 direction = new Vector2((float)Math.Sin(sprite.Rotation - 1.65f), -(float)Math.Cos(sprite.Rotation - 1.65f)) * (10);
                Vector2 position;

                Vector2 translation = Vector2.Transform(new Vector2(-20, 0), Matrix.CreateRotationZ(sprite.Rotation));
                position = sprite.Position + translation;

                Cannonball cannonBall = new Cannonball(position, direction);
                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);


                direction = new Vector2((float)Math.Sin(sprite.Rotation - 1.65f), -(float)Math.Cos(sprite.Rotation - 1.65f)) * (10);

                translation = Vector2.Transform(new Vector2(-20, 20), Matrix.CreateRotationZ(sprite.Rotation));
                position = sprite.Position + translation;

                cannonBall = new Cannonball(position, direction);
                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);


                direction = new Vector2((float)Math.Sin(sprite.Rotation - 1.65f), -(float)Math.Cos(sprite.Rotation - 1.65f)) * (10);

                translation = Vector2.Transform(new Vector2(-20, -20), Matrix.CreateRotationZ(sprite.Rotation));
                position = sprite.Position + translation;

                cannonBall = new Cannonball(position, direction);
                MainDatabase.Cannonballs.cannonBalls.Add(cannonBall);

                fireWaitRight = 0;
                stopFiringRight = true;
            }
        }

        /// <summary>
        /// Hides the hull and unhooks the handler; health, speed and battle state stay as they are
        /// until the next Show.
        /// </summary>
        public static void Hide()
        {            
            sprite.Hide();

            KillEvents();
        }
        /// <summary>
        /// Health is reset before the comparisons, so the player's health is measured against the
        /// enemy's maximum. The tests run in order: a larger enemy crew overrides everything, then
        /// better enemy health or cannons give state 0, and otherwise the state is 2.
        /// </summary>
        public static void Show()
        {
            sprite.Show();
            health = MainDatabase.EnemyShip.maxHealth;
            if (MainDatabase.PlayerShip.currentCrew < MainDatabase.EnemyShip.currentCrew)
            { //enemy crew is bigger than ours
                battleState = 1;
            }
            else if (PlayerShip.Health < health || MainDatabase.PlayerShip.cannonsPower < MainDatabase.EnemyShip.cannonsPower)
            { //enemy health or cannons are better than ours
                battleState = 0;
            }
            else //defualt
            {
                battleState = 2;
            }
            
            RegisterEvents();
        }
        
    }
}
