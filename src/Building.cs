/*
 * Draws one textured, lit box-shaped building made of three triangle lists: front and back faces,
 * left and right sides, and a flat roof. The constructor stores the size and offset values, loads
 * one texture per group, and builds the vertex arrays and GPU buffers once in SetUpVertices. It
 * then subscribes Draw to Engine.Draw3D, so the engine draws the building on every 3D draw event.
 * Draw sets up the caller's effect three times, changing only the texture and the vertex buffer,
 * because each group needs its own texture.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace OpenSea
{
    class Building
    {
        /// <summary>
        /// The front/back texture covers both end faces, and the sides texture covers both X faces,
        /// so one image serves two faces each.
        /// </summary>
        Texture2D textureFrontback;
        Texture2D textureSides;
        Texture2D textureRoof;
        /// <summary>
        /// The effect comes from the caller and must have a "Textured" technique and the xWorld,
        /// xTexture, xEnableLighting, xLightDirection and xAmbient parameters that Draw sets.
        /// </summary>
        Effect effect;

        /// <summary>
        /// Each array is copied into its matching buffer once, in SetUpVertices. Changing the array
        /// or the size fields later does not change what is drawn.
        /// </summary>
        VertexPositionNormalTexture[] verticesFrontback;
        VertexBuffer frontbackVertexBuffer;

        VertexPositionNormalTexture[] verticesSides;
        VertexBuffer sidesVertexBuffer;

        VertexPositionNormalTexture[] verticesRoof;
        VertexBuffer roofVertexBuffer;

        /// <summary>
        /// Matches the VertexPositionNormalTexture layout and the stride that Draw passes to
        /// SetSource.
        /// </summary>
        VertexDeclaration texturedVertexDeclaration;

        Vector3 lightDirection;

        /// <summary>
        /// These set the box extents. X runs from -10+indentX-10*increaseLengthX to
        /// 10+indentX+10*increaseLengthX, and Y runs from -10 to 10+10*floors. Z runs from
        /// indentY-20 to indentY+10*increaseLengthY, so indentY shifts along Z, not vertically.
        /// Example: all offsets 0, both lengths 1 and floors 2 give X -20..20, Y -10..30 and Z
        /// -20..10.
        /// </summary>
        int indentX, indentY, increaseLengthX, increaseLengthY, floors;
        

        /// <summary>
        /// Constants.ContentConsts.theContentManager and device must be ready before construction,
        /// because textures are loaded and buffers are created right here.
        /// </summary>
        public Building(int indentX, int indentY, int increaseLengthX, int increaseLengthY, int floors,
                        Effect effect, string textureSidesN, string textureFrontbackN)
        {
            this.effect = effect;

            this.indentX = indentX;
            this.indentY = indentY;
            this.increaseLengthX = increaseLengthX;
            this.increaseLengthY = increaseLengthY;
            this.floors = floors;

            // The same fixed direction is used by every building and is scaled to unit length
            // before it reaches the shader.
            lightDirection = new Vector3(3, -2, 5);
            lightDirection.Normalize();
            this.textureFrontback = Constants.ContentConsts.theContentManager.Load<Texture2D>(textureFrontbackN);
            this.textureSides = Constants.ContentConsts.theContentManager.Load<Texture2D>(textureSidesN);
            // The roof asset path is fixed, so every building shares the same roof image.
            textureRoof = Constants.ContentConsts.theContentManager.Load<Texture2D>("BuildingsTextures/roof");

            // The buffers and declaration are built before Draw is subscribed, so every Draw call
            // finds them in place.
            SetUpVertices();
            Engine.Draw3D += Draw; 
        }

        /// <summary>
        /// Renders the three groups in turn with identical lighting settings. Only the texture and
        /// the bound vertex buffer differ between groups.
        /// </summary>
        void Draw()
        {
            effect.CurrentTechnique = effect.Techniques["Textured"];
            // Identity is correct because the offsets are already part of the vertex positions.
            effect.Parameters["xWorld"].SetValue(Matrix.Identity);
            effect.Parameters["xTexture"].SetValue(textureFrontback);
            effect.Parameters["xEnableLighting"].SetValue(true);
            effect.Parameters["xLightDirection"].SetValue(lightDirection);
            // An ambient of 0.4 keeps faces lit from behind from going fully dark.
            effect.Parameters["xAmbient"].SetValue(0.4f);
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // The declaration and stream source are bound inside each pass, so every pass
                // draws with this building's own buffer.
                Constants.ContentConsts.device.VertexDeclaration = texturedVertexDeclaration;
                Constants.ContentConsts.device.Vertices[0].SetSource(frontbackVertexBuffer, 0, VertexPositionNormalTexture.SizeInBytes);
                // Primitive count = buffer bytes / vertex size / 3. For 12 vertices that is 12 / 3
                // = 4 triangles: two for the front and two for the back.
                Constants.ContentConsts.device.DrawPrimitives(PrimitiveType.TriangleList, 0, frontbackVertexBuffer.SizeInBytes / VertexPositionNormalTexture.SizeInBytes / 3);
                pass.End();
            }
            effect.End();


            // The settings are repeated so that the sides texture replaces the front/back one. The
            // sides buffer also holds 12 vertices, so 4 triangles are drawn.
            effect.CurrentTechnique = effect.Techniques["Textured"];
            effect.Parameters["xWorld"].SetValue(Matrix.Identity);
            effect.Parameters["xTexture"].SetValue(textureSides);
            effect.Parameters["xEnableLighting"].SetValue(true);
            effect.Parameters["xLightDirection"].SetValue(lightDirection);
            effect.Parameters["xAmbient"].SetValue(0.4f);
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                Constants.ContentConsts.device.VertexDeclaration = texturedVertexDeclaration;
                Constants.ContentConsts.device.Vertices[0].SetSource(sidesVertexBuffer, 0, VertexPositionNormalTexture.SizeInBytes);
                Constants.ContentConsts.device.DrawPrimitives(PrimitiveType.TriangleList, 0, sidesVertexBuffer.SizeInBytes / VertexPositionNormalTexture.SizeInBytes / 3);
                pass.End();
            }
            effect.End();

            
            // The roof buffer holds 6 vertices, so this group draws 2 triangles.
            effect.CurrentTechnique = effect.Techniques["Textured"];
            effect.Parameters["xWorld"].SetValue(Matrix.Identity);
            effect.Parameters["xTexture"].SetValue(textureRoof);
            effect.Parameters["xEnableLighting"].SetValue(true);
            effect.Parameters["xLightDirection"].SetValue(lightDirection);
            effect.Parameters["xAmbient"].SetValue(0.4f);
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                Constants.ContentConsts.device.VertexDeclaration = texturedVertexDeclaration;
                Constants.ContentConsts.device.Vertices[0].SetSource(roofVertexBuffer, 0, VertexPositionNormalTexture.SizeInBytes);
                Constants.ContentConsts.device.DrawPrimitives(PrimitiveType.TriangleList, 0, roofVertexBuffer.SizeInBytes / VertexPositionNormalTexture.SizeInBytes / 3);
                pass.End();
            }
            effect.End(); 
        }

           

        /// <summary>
        /// Builds the box geometry from the size fields, then uploads it. Every face maps the full
        /// texture once (U and V from 0 to 1), so the image stretches with the building instead of
        /// repeating. V is 0 at the top edge and 1 at the bottom edge.
        /// </summary>
        void  SetUpVertices()
        {
        #region Facades

            // Vertices 0–5 are the front face at Z = indentY + 10*increaseLengthY with a normal of
            // +Z. Vertices 6–11 are the back face at Z = indentY - 20 with a normal of -Z. The U
            // coordinate is flipped on the back face so its texture reads the same way from
            // outside.
            verticesFrontback = new VertexPositionNormalTexture[12];

            // Front triangles are vertices (0,1,2) and (3,4,5). Both share the diagonal from the
            // top-left corner to the bottom-right corner.
            verticesFrontback[0].Position = new Vector3(-10 + indentX - 10*increaseLengthX, 10 + 10*floors, indentY + 10*increaseLengthY);
            verticesFrontback[0].Normal = new Vector3(0, 0, 1);
            verticesFrontback[0].TextureCoordinate.X = 0;
            verticesFrontback[0].TextureCoordinate.Y = 0;

            verticesFrontback[1].Position = new Vector3(10 + indentX + 10 * increaseLengthX, -10, indentY + 10 * increaseLengthY);
            verticesFrontback[1].Normal = new Vector3(0, 0, 1);
            verticesFrontback[1].TextureCoordinate.X = 1;
            verticesFrontback[1].TextureCoordinate.Y = 1;

            verticesFrontback[2].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, -10, indentY + 10 * increaseLengthY);
            verticesFrontback[2].Normal = new Vector3(0, 0, 1);
            verticesFrontback[2].TextureCoordinate.X = 0;
            verticesFrontback[2].TextureCoordinate.Y = 1;

            verticesFrontback[3].Position = new Vector3(10 + indentX + 10 * increaseLengthX, -10, indentY + 10 * increaseLengthY);
            verticesFrontback[3].Normal = new Vector3(0, 0, 1);
            verticesFrontback[3].TextureCoordinate.X = 1;
            verticesFrontback[3].TextureCoordinate.Y = 1;

            verticesFrontback[4].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, 10 + 10 * floors, indentY + 10 * increaseLengthY);
            verticesFrontback[4].Normal = new Vector3(0, 0, 1);
            verticesFrontback[4].TextureCoordinate.X = 0;
            verticesFrontback[4].TextureCoordinate.Y = 0;

            verticesFrontback[5].Position = new Vector3(10 + indentX + 10 * increaseLengthX, 10 + 10 * floors, indentY + 10 * increaseLengthY);
            verticesFrontback[5].Normal = new Vector3(0, 0, 1);
            verticesFrontback[5].TextureCoordinate.X = 1;
            verticesFrontback[5].TextureCoordinate.Y = 0;


            // Back triangles are vertices (6,7,8) and (9,10,11). Vertices 8 and 9 are the same top
            // corner at maximum X.
            verticesFrontback[6].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, -10, -20 + indentY);
            verticesFrontback[6].Normal = new Vector3(0, 0, -1);
            verticesFrontback[6].TextureCoordinate.X = 1;
            verticesFrontback[6].TextureCoordinate.Y = 1;

            verticesFrontback[7].Position = new Vector3(10 + indentX + 10 * increaseLengthX, -10, -20 + indentY);
            verticesFrontback[7].Normal = new Vector3(0, 0, -1);
            verticesFrontback[7].TextureCoordinate.X = 0;
            verticesFrontback[7].TextureCoordinate.Y = 1;

            verticesFrontback[8].Position = new Vector3(10 + indentX + 10 * increaseLengthX, 10 + 10 * floors, -20 + indentY);
            verticesFrontback[8].Normal = new Vector3(0, 0, -1);
            verticesFrontback[8].TextureCoordinate.X = 0;
            verticesFrontback[8].TextureCoordinate.Y = 0;

            verticesFrontback[9].Position = new Vector3(10 + indentX + 10 * increaseLengthX, 10 + 10 * floors, -20 + indentY);
            verticesFrontback[9].Normal = new Vector3(0, 0, -1);
            verticesFrontback[9].TextureCoordinate.X = 0;
            verticesFrontback[9].TextureCoordinate.Y = 0;

            verticesFrontback[10].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, 10 + 10 * floors, -20 + indentY);
            verticesFrontback[10].Normal = new Vector3(0, 0, -1);
            verticesFrontback[10].TextureCoordinate.X = 1;
            verticesFrontback[10].TextureCoordinate.Y = 0;

            verticesFrontback[11].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, -10, -20 + indentY);
            verticesFrontback[11].Normal = new Vector3(0, 0, -1);
            verticesFrontback[11].TextureCoordinate.X = 1;
            verticesFrontback[11].TextureCoordinate.Y = 1;
	    #endregion

        #region Sides

            // Vertices 0–5 form the left face at minimum X with normal -X. Vertices 6–11 form the
            // right face at maximum X with normal +X. U runs in opposite Z directions on the two
            // faces, so the texture is not mirrored when either face is seen from outside.
            verticesSides = new VertexPositionNormalTexture[12];

            verticesSides[0].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, 10 + 10 * floors, indentY + 10 * increaseLengthY);
            verticesSides[0].Normal = new Vector3(-1, 0, 0);
            verticesSides[0].TextureCoordinate.X = 1;
            verticesSides[0].TextureCoordinate.Y = 0;

            verticesSides[1].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, -10, indentY + 10 * increaseLengthY);
            verticesSides[1].Normal = new Vector3(-1, 0, 0);
            verticesSides[1].TextureCoordinate.X = 1;
            verticesSides[1].TextureCoordinate.Y = 1;

            verticesSides[2].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, -10, -20 + indentY);
            verticesSides[2].Normal = new Vector3(-1, 0, 0);
            verticesSides[2].TextureCoordinate.X = 0;
            verticesSides[2].TextureCoordinate.Y = 1;

            verticesSides[3].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, 10 + 10 * floors, indentY + 10 * increaseLengthY);
            verticesSides[3].Normal = new Vector3(-1, 0, 0);
            verticesSides[3].TextureCoordinate.X = 1;
            verticesSides[3].TextureCoordinate.Y = 0;

            verticesSides[4].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, -10, -20 + indentY);
            verticesSides[4].Normal = new Vector3(-1, 0, 0);
            verticesSides[4].TextureCoordinate.X = 0;
            verticesSides[4].TextureCoordinate.Y = 1;

            verticesSides[5].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, 10 + 10 * floors, -20 + indentY);
            verticesSides[5].Normal = new Vector3(-1, 0, 0);
            verticesSides[5].TextureCoordinate.X = 0;
            verticesSides[5].TextureCoordinate.Y = 0;


            // The right face starts at the back-bottom corner. U is 1 at the back (Z = indentY -
            // 20) and 0 at the front.
            verticesSides[6].Position = new Vector3(10 + indentX + 10 * increaseLengthX, -10, -20 + indentY);
            verticesSides[6].Normal = new Vector3(1, 0, 0);
            verticesSides[6].TextureCoordinate.X = 1;
            verticesSides[6].TextureCoordinate.Y = 1;

            verticesSides[7].Position = new Vector3(10 + indentX + 10 * increaseLengthX, -10, indentY + 10 * increaseLengthY);
            verticesSides[7].Normal = new Vector3(1, 0, 0);
            verticesSides[7].TextureCoordinate.X = 0;
            verticesSides[7].TextureCoordinate.Y = 1;

            verticesSides[8].Position = new Vector3(10 + indentX + 10 * increaseLengthX, 10 + 10 * floors, indentY + 10 * increaseLengthY);
            verticesSides[8].Normal = new Vector3(1, 0, 0);
            verticesSides[8].TextureCoordinate.X = 0;
            verticesSides[8].TextureCoordinate.Y = 0;

            verticesSides[9].Position = new Vector3(10 + indentX + 10 * increaseLengthX, 10 + 10 * floors, indentY + 10 * increaseLengthY);
            verticesSides[9].Normal = new Vector3(1, 0, 0);
            verticesSides[9].TextureCoordinate.X = 0;
            verticesSides[9].TextureCoordinate.Y = 0;

            verticesSides[10].Position = new Vector3(10 + indentX + 10 * increaseLengthX, 10 + 10 * floors, -20 + indentY);
            verticesSides[10].Normal = new Vector3(1, 0, 0);
            verticesSides[10].TextureCoordinate.X = 1;
            verticesSides[10].TextureCoordinate.Y = 0;

            verticesSides[11].Position = new Vector3(10 + indentX + 10 * increaseLengthX, -10, -20 + indentY);
            verticesSides[11].Normal = new Vector3(1, 0, 0);
            verticesSides[11].TextureCoordinate.X = 1;
            verticesSides[11].TextureCoordinate.Y = 1;
        #endregion

        #region Roof

            // The roof lies flat at Y = 10 + 10*floors with normal +Y and covers the full
            // footprint. U is 0 at minimum X and V is 1 at the front edge.
            verticesRoof = new VertexPositionNormalTexture[6];

            verticesRoof[0].Position = new Vector3(10 + indentX + 10 * increaseLengthX, 10 + 10 * floors, indentY + 10 * increaseLengthY);
            verticesRoof[0].Normal = new Vector3(0, 1, 0);
            verticesRoof[0].TextureCoordinate.X = 1;
            verticesRoof[0].TextureCoordinate.Y = 1;

            verticesRoof[1].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, 10 + 10 * floors, indentY + 10 * increaseLengthY);
            verticesRoof[1].Normal = new Vector3(0, 1, 0);
            verticesRoof[1].TextureCoordinate.X = 0;
            verticesRoof[1].TextureCoordinate.Y = 1;

            verticesRoof[2].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, 10 + 10 * floors, -20 + indentY);
            verticesRoof[2].Normal = new Vector3(0, 1, 0);
            verticesRoof[2].TextureCoordinate.X = 0;
            verticesRoof[2].TextureCoordinate.Y = 0;

            verticesRoof[3].Position = new Vector3(-10 + indentX - 10 * increaseLengthX, 10 + 10 * floors, -20 + indentY);
            verticesRoof[3].Normal = new Vector3(0, 1, 0);
            verticesRoof[3].TextureCoordinate.X = 0;
            verticesRoof[3].TextureCoordinate.Y = 0;

            verticesRoof[4].Position = new Vector3(10 + indentX + 10 * increaseLengthX, 10 + 10 * floors, -20 + indentY);
            verticesRoof[4].Normal = new Vector3(0, 1, 0);
            verticesRoof[4].TextureCoordinate.X = 1;
            verticesRoof[4].TextureCoordinate.Y = 0;

            verticesRoof[5].Position = new Vector3(10 + indentX + 10 * increaseLengthX, 10 + 10 * floors, indentY + 10 * increaseLengthY);
            verticesRoof[5].Normal = new Vector3(0, 1, 0);
            verticesRoof[5].TextureCoordinate.X = 1;
            verticesRoof[5].TextureCoordinate.Y = 1;
        #endregion

            // Vertex counts come from the array lengths, so the primitive counts that Draw derives
            // from SizeInBytes always match the arrays. WriteOnly means the data is only uploaded
            // here.
            frontbackVertexBuffer = new VertexBuffer(Constants.ContentConsts.device, 
                                typeof(VertexPositionNormalTexture), verticesFrontback.Length, BufferUsage.WriteOnly);
            frontbackVertexBuffer.SetData<VertexPositionNormalTexture>(verticesFrontback);

            sidesVertexBuffer = new VertexBuffer(Constants.ContentConsts.device,
                                typeof(VertexPositionNormalTexture), verticesSides.Length, BufferUsage.WriteOnly);
            sidesVertexBuffer.SetData<VertexPositionNormalTexture>(verticesSides);

            roofVertexBuffer = new VertexBuffer(Constants.ContentConsts.device,
                                typeof(VertexPositionNormalTexture), verticesRoof.Length, BufferUsage.WriteOnly);
            roofVertexBuffer.SetData<VertexPositionNormalTexture>(verticesRoof);


            // Created last; Draw binds it before every draw call.
            texturedVertexDeclaration = new VertexDeclaration(
                                                              VertexPositionNormalTexture.VertexElements);
        }
    }
}
