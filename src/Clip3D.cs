/*
 * Loads a model through the shared content manager and draws it at a stored position and scale.
 * The constructor hooks Draw onto Engine.Draw3D, so each instance draws every frame from creation
 * on with no further calls, and X, Y and Z changes show on the next draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OpenSea
{
    class Clip3D
    {
        Model model;
        
        Matrix viewMatrix;
        Matrix projectionMatrix;

        float scale;

        float x;
        float y;
        float z;
        float rotation;

        public float X
        {
            get { return x; }
            set { x = value; }
        }

        public float Y
        {
            get { return y; }
            set { y = value; }
        }

        public float Z
        {
            get { return z; }
            set { z = value; }
        }

        public Clip3D(string locName, Matrix viewMatrix, Matrix projectionMatrix, float scale, float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.rotation = 0;

            this.scale = scale;

            this.viewMatrix = viewMatrix;
            this.projectionMatrix = projectionMatrix;

            model = Constants.ContentConsts.theContentManager.Load<Model>(locName);
            Engine.Draw3D += Draw;
        }

        void Draw()
        {
            // View and projection are re-read from MainDatabase on every draw, so the model
            // follows the shared camera rather than the matrices passed to the constructor.
            projectionMatrix = MainDatabase.projectionMatrix;
            viewMatrix = MainDatabase.viewMatrix;

            // XNA multiplies row vectors, so the steps apply left to right: scale, a half turn
            // about Y, a move to (x, y, z), then a turn by rotation about the world origin.
            Matrix world = Matrix.CreateScale(scale) * Matrix.CreateRotationY(MathHelper.Pi) *
                Matrix.CreateTranslation(new Vector3(x, y, z)) * Matrix.CreateRotationY(rotation);
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    // The bone transform comes first so each mesh keeps its offset inside the
                    // model before the world matrix places the whole model.
                    effect.World = transforms[mesh.ParentBone.Index] * world;
                    effect.View = viewMatrix;
                    effect.Projection = projectionMatrix;
                    effect.EnableDefaultLighting();
                }
                mesh.Draw();
            }
        }
    }
}
