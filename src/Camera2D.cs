/*
 * Keeps a static 2D camera that trails the player ship and builds the view matrix the world is
 * drawn with. Initialize sets the viewport centre, unit scale and zero rotation. Activate hooks
 * Update onto Engine.GameUpdated and Deactivate unhooks it. Each update rebuilds the transform,
 * then eases the position toward a point 50 units from the player ship.
 */
using System;
using OpenSea.Constants;
using Microsoft.Xna.Framework;

namespace OpenSea
{
    static class Camera2D
    {
        static float viewportHeight, viewportWidth, scale, moveSpeed, rotation;
        static Vector2 position, screenCenter, origin;
        static Matrix transform;
        static bool active;

        public static Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public static Matrix Transform
        {
            get { return transform; }
            set { transform = value; }
        }

        /// <summary>
        /// Must run before Activate, because Update divides screenCenter by scale and both are set
        /// only here.
        /// </summary>
        public static void Initialize(float sourceViewportWidth, float sourceViewportHeight)
        {
            rotation = 0.0f;

            viewportWidth = sourceViewportWidth;
            viewportHeight = sourceViewportHeight;

            screenCenter = new Vector2(viewportWidth / 2, viewportHeight / 2);

            scale = 1.0f;

            moveSpeed = PlayerShip.Speed;

            active = false;
        }

        public static void Activate()
        {
            if (!active)
            {
                Engine.GameUpdated += new Engine.DelegateGameUpdated(Update);
                active = true;
            }
        }

        public static void Deactivate()
        {
            if (active)
            {
                Engine.GameUpdated -= new Engine.DelegateGameUpdated(Update);
                active = false;
            }
        }

        public static void Update()
        {
            moveSpeed = PlayerShip.Speed;

            // This is built before origin and position change, so the matrix uses the previous
            // update's values. With origin equal to screenCenter / scale, the final scale puts the
            // camera position at the screen centre.
            transform = Matrix.Identity *
                Matrix.CreateTranslation(-Position.X, -Position.Y, 0) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateTranslation(origin.X, origin.Y, 0) * Matrix.CreateScale(new Vector3(scale, scale, scale));

            origin = screenCenter / scale;

            float deltaTime = (float)ContentConsts.gameTime.ElapsedGameTime.TotalSeconds;

            // Each axis closes the fraction moveSpeed × deltaTime of its gap. For example, a
            // 120-unit gap with speed 3 and 1/60 s moves it 6 units.
            position.X += (PlayerShip.Position.X - 50 * (float)Math.Sin(PlayerShip.Rotation) - Position.X) * moveSpeed * deltaTime;
            position.Y += (PlayerShip.Position.Y - 50 * (float)Math.Cos(PlayerShip.Rotation) - Position.Y) * moveSpeed * deltaTime;
        }
    }
}
