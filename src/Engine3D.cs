using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    /// <summary>
    /// The effect and matrices that Engine.Draw's 3D branch draws with.
    /// </summary>
    static class Engine3D
    {
        public static Effect Effect3D;

        public static Matrix ViewMatrix;
        public static Matrix ProjectionMatrix;
    }
}
