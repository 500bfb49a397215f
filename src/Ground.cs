/*
 * Draws one textured square of pavement in the 3D scene, offset by indentX along x and indentY
 * along z. The constructor loads the texture, builds six vertices and subscribes Draw to
 * Engine.Draw3D, so the square is drawn with the supplied effect from then on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using OpenSea.Constants;

namespace OpenSea
{
    class Ground
    {
        Texture2D texture;
        Effect effect;
        VertexPositionNormalTexture[] vertices;
        VertexDeclaration texturedVertexDeclaration;
        VertexBuffer vertexBuffer;

        /// <summary>
        /// Offsets added to the x and z corners of the square; the square itself lies in the plane
        /// y = -10.
        /// </summary>
        int indentX;
        int indentY;

        public Ground(int indentX, int indentY, Effect effect)
        {
            this.effect = effect;
            this.indentX = indentX;
            this.indentY = indentY;
            texture = ContentConsts.theContentManager.Load<Texture2D>("Ambient/pavement");
            SetUpVertices();
            Engine.Draw3D += Draw;
        }

        void Draw()
        {
            // The effect must expose an xTexture parameter; it is set before Begin so every pass
            // samples the pavement texture.
            effect.Parameters["xTexture"].SetValue(texture);
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                ContentConsts.device.VertexDeclaration = texturedVertexDeclaration;
                // Draws straight from the vertices array: six vertices as a triangle list give the
                // count of 2 triangles.
                ContentConsts.device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, 2);
                pass.End();
            }
            effect.End();
        }

        void SetUpVertices()
        {
            // Two triangles share the corners at indices 0/5 and 2/3, forming a 20 by 20 square;
            // with indentX 0 and indentY 0 it covers x from -30 to -10 and z from -20 to 0, with
            // texture coordinates running from 0 to 1 across it.
            vertices = new VertexPositionNormalTexture[6];

            vertices[0].Position = new Vector3(-10 + indentX, -10, indentY);
            // Every normal points along +y, since the square lies flat.
            vertices[0].Normal = new Vector3(0, 1, 0);
            vertices[0].TextureCoordinate.X = 1;
            vertices[0].TextureCoordinate.Y = 1;

            vertices[1].Position = new Vector3(-30 + indentX, -10, indentY);
            vertices[1].Normal = new Vector3(0, 1, 0);
            vertices[1].TextureCoordinate.X = 0;
            vertices[1].TextureCoordinate.Y = 1;

            vertices[2].Position = new Vector3(-30 + indentX, -10, -20 + indentY);
            vertices[2].Normal = new Vector3(0, 1, 0);
            vertices[2].TextureCoordinate.X = 0;
            vertices[2].TextureCoordinate.Y = 0;

            vertices[3].Position = new Vector3(-30 + indentX, -10, -20 + indentY);
            vertices[3].Normal = new Vector3(0, 1, 0);
            vertices[3].TextureCoordinate.X = 0;
            vertices[3].TextureCoordinate.Y = 0;

            vertices[4].Position = new Vector3(-10 + indentX, -10, -20 + indentY);
            vertices[4].Normal = new Vector3(0, 1, 0);
            vertices[4].TextureCoordinate.X = 1;
            vertices[4].TextureCoordinate.Y = 0;

            vertices[5].Position = new Vector3(-10 + indentX, -10, indentY);
            vertices[5].Normal = new Vector3(0, 1, 0);
            vertices[5].TextureCoordinate.X = 1;
            vertices[5].TextureCoordinate.Y = 1;

            vertexBuffer = new VertexBuffer(ContentConsts.device, typeof(VertexPositionNormalTexture), vertices.Length, BufferUsage.WriteOnly);
            vertexBuffer.SetData(vertices);
            texturedVertexDeclaration = new VertexDeclaration(VertexPositionNormalTexture.VertexElements);
        }
    }
}
