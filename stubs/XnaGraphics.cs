// Stand-in: the XNA 3.1 graphics members the game calls and MonoGame 3.8 lacks. Each hands on to
// MonoGame's own state objects.
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend,
        Additive
    }

    public enum SaveStateMode
    {
        None,
        SaveState
    }

    /// <summary>
    /// XNA 3.1's device render states, set through MonoGame's state objects.
    /// </summary>
    public class RenderState
    {
        GraphicsDevice device;

        public RenderState(GraphicsDevice device)
        {
            this.device = device;
        }

        public bool DepthBufferEnable
        {
            get { return device.DepthStencilState.DepthBufferEnable; }
            set { device.DepthStencilState = value ? DepthStencilState.Default : DepthStencilState.None; }
        }

        public bool AlphaBlendEnable
        {
            get { return device.BlendState != BlendState.Opaque; }
            set { device.BlendState = value ? BlendState.NonPremultiplied : BlendState.Opaque; }
        }

        static bool alphaTestEnable;

        /// <summary>
        /// MonoGame has no fixed-function alpha test: the flag is kept and transparent texels are
        /// left to blending.
        /// </summary>
        public bool AlphaTestEnable
        {
            get { return alphaTestEnable; }
            set { alphaTestEnable = value; }
        }
    }

    /// <summary>
    /// XNA 3.1's vertex stream: SetSource binds a vertex buffer to the device.
    /// </summary>
    public class VertexStream
    {
        GraphicsDevice device;

        public VertexStream(GraphicsDevice device)
        {
            this.device = device;
        }

        public void SetSource(VertexBuffer vertexBuffer, int offsetInBytes, int vertexStride)
        {
            device.SetVertexBuffer(vertexBuffer, offsetInBytes / vertexStride);
        }
    }

    public static class XnaGraphicsExtensions
    {
        static VertexDeclaration vertexDeclaration;
        static EffectPass activePass;

        extension(SpriteBatch spriteBatch)
        {
            public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
            {
                spriteBatch.Begin(sortMode, ToBlendState(blendMode));
            }

            public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode, Matrix transformMatrix)
            {
                spriteBatch.Begin(sortMode, ToBlendState(blendMode), transformMatrix: transformMatrix);
            }
        }

        extension(GraphicsDevice device)
        {
            public RenderState RenderState
            {
                get { return new RenderState(device); }
            }

            /// <summary>
            /// MonoGame's vertex buffers carry their own declaration; the last one set is kept.
            /// </summary>
            public VertexDeclaration VertexDeclaration
            {
                get { return vertexDeclaration; }
                set { vertexDeclaration = value; }
            }

            public VertexStream[] Vertices
            {
                get { return new VertexStream[] { new VertexStream(device) }; }
            }
        }

        extension(Effect effect)
        {
            /// <summary>
            /// MonoGame applies an effect pass by pass, so the effect's own bracket starts at its
            /// first technique's passes.
            /// </summary>
            public void Begin()
            {
                effect.CurrentTechnique.Passes[0].Apply();
            }

            public void End()
            {
                effect.GraphicsDevice.SetVertexBuffer(null);
            }
        }

        extension(EffectPass pass)
        {
            public void Begin()
            {
                activePass = pass;
                pass.Apply();
            }

            public void End()
            {
                activePass = null;
            }
        }

        extension(VertexPositionNormalTexture)
        {
            public static int SizeInBytes
            {
                get { return VertexPositionNormalTexture.VertexDeclaration.VertexStride; }
            }

            public static VertexElement[] VertexElements
            {
                get { return VertexPositionNormalTexture.VertexDeclaration.GetVertexElements(); }
            }
        }

        extension(VertexBuffer vertexBuffer)
        {
            public int SizeInBytes
            {
                get { return vertexBuffer.VertexCount * vertexBuffer.VertexDeclaration.VertexStride; }
            }
        }

        /// <summary>
        /// XNA 3.1's AlphaBlend takes colours that are not premultiplied.
        /// </summary>
        static BlendState ToBlendState(SpriteBlendMode blendMode)
        {
            switch (blendMode)
            {
                case SpriteBlendMode.AlphaBlend:
                    return BlendState.NonPremultiplied;
                case SpriteBlendMode.Additive:
                    return BlendState.Additive;
                default:
                    return BlendState.Opaque;
            }
        }
    }
}
