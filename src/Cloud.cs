/*
 * Moves a cloud sprite and its shadow together on each game update while they are shown. The
 * shadow sits 25 pixels right of and below the cloud, and both travel 0.3 units per update along a
 * heading opposite the anti-wind direction. Show adds UpdateCloud to Engine.GameUpdated and Hide
 * removes it. Each Show adds another subscription, so the two calls should alternate.
 */
using Microsoft.Xna.Framework;

namespace OpenSea
{
    class Cloud
    {
        private Sprite cloudSprite;
        private Sprite cloudShadowSprite;
        /// <summary>
        /// Spawn point. Both sprites return here when the cloud leaves the area, with the shadow
        /// placed 25 further on each axis.
        /// </summary>
        private Vector2 originalPos;

        public Sprite CloudSprite { get { return cloudSprite; } }

        public Cloud(int x, int y, int codeNum)
        {
            originalPos = new Vector2(x, y);

            cloudSprite = new Sprite(x, y, @"Textures/cloud" + codeNum, 0.04f);
            // The heading is read once, at construction, so a later change to antiWindDirection
            // does not turn a cloud that already exists.
            cloudSprite.Rotation = MainDatabase.Nature.antiWindDirection + (float)System.Math.PI;

            cloudShadowSprite = new Sprite(x + 25, y + 25, @"Textures/cloud" + codeNum + "Shadow", 0.05f);
            cloudShadowSprite.Rotation = MainDatabase.Nature.antiWindDirection + (float)System.Math.PI;
        }

        private void UpdateCloud()
        {
            // The step is (0.3·sin r, −0.3·cos r), so rotation 0 moves up the screen. With
            // antiWindDirection 1.3, r ≈ 4.44 and the step is about (−0.29, 0.08): left and
            // slightly down.
            cloudSprite.Position += new Vector2(0.3f * (float)System.Math.Sin(cloudSprite.Rotation), -0.3f * (float)System.Math.Cos(cloudSprite.Rotation));
            cloudShadowSprite.Position += new Vector2(0.3f * (float)System.Math.Sin(cloudShadowSprite.Rotation), -0.3f * (float)System.Math.Cos(cloudShadowSprite.Rotation));

            // Once past 1000 on either axis, or more than its width left of 0 or its height above
            // 0, the cloud and its shadow jump back to the spawn point.
            if (cloudSprite.X >= 1000 || cloudSprite.Y >= 1000 ||
                cloudSprite.X < -cloudSprite.SpriteTexture.Width || cloudSprite.Y < -cloudSprite.SpriteTexture.Height)
            {
                // Only the cloud's bounds are tested. The shadow is reset with it so that the
                // 25-pixel offset between them is kept.
                cloudSprite.X = (int)originalPos.X;
                cloudSprite.Y = (int)originalPos.Y;

                cloudShadowSprite.X = (int)originalPos.X + 25;
                cloudShadowSprite.Y = (int)originalPos.Y + 25;
            }
        }

        public void Hide()
        {
            cloudSprite.Hide();
            cloudShadowSprite.Hide();
            Engine.GameUpdated -= UpdateCloud;
        }

        public void Show()
        {
            cloudSprite.Show();
            cloudShadowSprite.Show();
            Engine.GameUpdated += UpdateCloud;
        }
    }
}
