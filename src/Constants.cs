using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea.Constants
{
    /// <summary>
    /// Shared engine objects and frame timing, set by Engine so static classes can reach them.
    /// </summary>
    static class ContentConsts
    {
        public static GraphicsDeviceManager graphics;
        public static ContentManager theContentManager;
        public static GameServiceContainer services;
        public static GraphicsDevice device;
        public static Viewport viewport;

        public static int gameWidth;
        public static int gameHeight;

        public static GameTime gameTime = new GameTime();
        public static float gameTimeMilliseconds;
    }

    static class InterfaceConsts
    {
        public static Color colorInfo_1 = new Color(60, 40, 20);
        public static Color colorInfo_2 = new Color(240, 225, 190);
    }

    static class Waves
    {
        public const byte beachUp = 0;
        public const byte beachDown = 1;
    }

    static class BasicConsts
    {
        public static class Colonies
        {
            public const byte santoDomingo = 0;
            public const byte portRoyal = 1;
        }
    }

    /// <summary>
    /// States of a window that slides in and out.
    /// </summary>
    static class WindowMode
    {
        public const byte APPEARING = 0;
        public const byte OPENED = 1;
        public const byte CLOSING = 2;
        public const byte IDLE = 3;
    }

    /// <summary>
    /// Codes handled by Button.ClickHandler.
    /// </summary>
    static class ButtonID
    {
        public const byte closeButton = 5;
        public const byte meetingAttack = 22;
        public const byte meetingKeepSailing = 23;
        public const byte meetingNews = 24;
        public const byte shipyardRepair = 46;
        public const byte shipyardGalleon = 47;
        public const byte shipyardFleut = 48;
        public const byte shipyardCaravel = 49;
        public const byte shipyardBarque = 50;
        public const byte shipyardBuyShip = 51;
        // No case in ClickHandler: the passive buy button does nothing.
        public const byte shipyardBuyShipPassive = 52;
        public const byte shipyardBack = 53;
    }

    /// <summary>
    /// Sprite draw types.
    /// </summary>
    static class SpriteID
    {
        public const byte cannonBall = 3;
    }
}
