/*
 * Draws a texture through one of the engine's 2D draw events and answers mouse hover and click
 * tests against the texture's opaque pixels. Show subscribes the single draw handler picked by the
 * draw type, Hide removes that same handler, and the visible flag stops either from acting twice.
 * Position, alpha, rotation, scale and the width and height limits are plain state that the draw
 * handlers read on every frame. The animated subclass also hooks the engine's update event and
 * swaps the texture on a timer, loading one numbered asset per frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using OpenSea.Constants;

namespace OpenSea
{
    class Sprite
    {
        /// <summary>
        /// Top-left corner for Draw, DrawWithScale and DrawImmediate while the origin is zero; the
        /// camera handlers treat it as the sprite's centre.
        /// </summary>
        protected Vector2 position = Vector2.Zero;
        protected Texture2D image = null;

        /// <summary>
        /// Width of the texture region taken by Draw and also its on-screen width; reset to the
        /// full texture width whenever a texture is loaded through AssetName or an animation frame.
        /// </summary>
        protected int widthLimit;
        /// <summary>
        /// Height of the source region in Draw; the destination height is the texture height, so a
        /// smaller value stretches the cropped top part to full height.
        /// </summary>
        protected int heightLimit;

        /// <summary>
        /// True while a draw handler is subscribed; Show and Hide test it so repeated calls neither
        /// add nor remove a handler twice.
        /// </summary>
        protected bool visible;
        protected float layer;

        protected byte alphaValue;
        /// <summary>
        /// Chooses the handler in Show and Hide: 0 Draw, 1 DrawImmediate, 2 DrawWithScale, 3
        /// DrawCamera2D, 4 DrawCameraAdditive2D. It must not change while the sprite is shown, or
        /// Hide removes a handler that was never added and the subscribed one stays.
        /// </summary>
        byte drawType;
        protected float rotation;
        /// <summary>
        /// Pivot for Draw and DrawWithScale; the camera handlers ignore it and use the texture
        /// centre.
        /// </summary>
        Vector2 origin;

        /// <summary>
        /// Read only by DrawWithScale and the camera handlers; the constructors without a draw type
        /// leave it at the field default of 0.
        /// </summary>
        float scale;

        string assetName = "";

        /// <summary>
        /// Named draw types: alphaed fades on top of everything, alphaedWithRotation turns and
        /// fades in the camera's additive pass.
        /// </summary>
        public enum Type : byte
        {
            alphaed = 1,
            alphaedWithRotation = 4
        }

        public int X
        {
            get { return (int)position.X; }
            set { position.X = value; }
        }
        public float Xfloat
        {
            get { return position.X; }
            set { position.X = value; }
        }
        public int Y
        {
            get { return (int)position.Y; }
            set { position.Y = value; }
        }
        public float Yfloat
        {
            get { return position.Y; }
            set { position.Y = value; }
        }
        public int WidthLimit
        {
            get { return widthLimit; }
            set { widthLimit = value; }
        }
        public int HeightLimit
        {
            get { return heightLimit;  }
            set { heightLimit = value; }
        }
        public Texture2D SpriteTexture
        {
            get { return image; }
            set { image = value; }
        }
        public bool Visible
        {
            get { return visible; }
        }
        public string AssetName
        {
            get
            {
                return assetName;
            }
            set
            {
                // Loading a new texture resets both limits to its full size, undoing any cropping
                // set before.
                assetName = value;
                image = ContentConsts.theContentManager.Load<Texture2D>(value);
                widthLimit = image.Width;
                heightLimit = image.Height;
            }
        }
        public byte AlphaValue
        {
            get
            {
                return alphaValue;
            }
            set
            {
                alphaValue = value;
            }
        }
        public float Scale
        {
            set
            {
                scale = value;
            }
            get
            {
                return scale;
            }
        }
        public float Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }
        public byte DrawType
        {
            get
            {
                return drawType;
            }
            set
            {
                drawType = value;
            }
        }
        public Vector2 Origin
        {
            get
            {
                return origin;
            }
            set
            {
                origin = value;
            }
        }
        public Vector2 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        /// <summary>
        /// The draw type stays 0, so Show subscribes Draw; an empty asset name leaves the sprite
        /// without a texture, and it draws nothing until one is assigned.
        /// </summary>
        public Sprite(int x, int y, string assetName, float layer)
        {
            InitDataMembers(x, y, assetName, layer);
            Show();
        }
        /// <summary>
        /// Loads the texture directly, so the stored asset name stays empty and the width and
        /// height limits keep their field default of 0; scale starts at 1 for the scaled and camera
        /// handlers.
        /// </summary>
        public Sprite(int x, int y, string assetName, float layer, byte drawType)
        {
            visible = false;
            this.layer = layer;
            position = new Vector2(x, y);
            alphaValue = 255;
            rotation = 0;
            origin = Vector2.Zero;
            this.drawType = drawType;
            image = ContentConsts.theContentManager.Load<Texture2D>(assetName);
            scale = 1;
            Show();
        }
        /// <summary>
        /// Same setup as the draw-type constructor, but with a caller-given starting scale and
        /// rotation.
        /// </summary>
        public Sprite(int x, int y, string assetName, float layer, byte drawType, float scale, float rotation)
        {
            visible = false;
            this.layer = layer;
            position = new Vector2(x, y);
            alphaValue = 255;
            this.rotation = rotation;
            origin = Vector2.Zero;
            this.drawType = drawType;
            image = ContentConsts.theContentManager.Load<Texture2D>(assetName);
            this.scale = scale;
            Show();
        }
        /// <summary>
        /// Starts at (0, 0) with no texture; nothing is drawn until SpriteTexture or AssetName
        /// supplies one.
        /// </summary>
        public Sprite(float layer)
        {
            InitDataMembers(layer);
            Show();
        }
        public Sprite(int x, int y, float layer)
        {
            InitDataMembers(x, y, layer);
            Show();
        }

        private void InitDataMembers(int x, int y, string assetName, float layer)
        {
            InitDataMembers(x, y, layer);

            // An empty name skips loading, leaving the texture null, the limits at 0 and the
            // stored name empty.
            if (!assetName.Equals(""))
            {
                image = ContentConsts.theContentManager.Load<Texture2D>(assetName);
                widthLimit = image.Width;
                heightLimit = image.Height;
                this.assetName = assetName;
            }
        }
        /// <summary>
        /// Resets everything except the texture, limits and scale, and starts hidden so the
        /// caller's Show call can subscribe.
        /// </summary>
        private void InitDataMembers(int x, int y, float layer)
        {
            visible = false;
            this.layer = layer;
            position = new Vector2(x, y);

            alphaValue = 255;
            rotation = 0;
            origin = Vector2.Zero;
            drawType = 0;
        }
        private void InitDataMembers(float layer)
        {
            InitDataMembers(0, 0, layer);
        }

        /// <summary>
        /// A draw type outside 0 to 4 subscribes nothing yet still marks the sprite visible. Being
        /// virtual, a subclass override also runs when a base constructor calls Show.
        /// </summary>
        public virtual void Show()
        {
            if (!visible)
            {
                switch (drawType)
                {
                    case (0):
                        Engine.Draw2D += new Engine.DelegateDraw2D(Draw);
                        break;
                    case (1):
                        Engine.DrawImmediateStatic2D += new Engine.DelegateDrawImmediateStatic2D(DrawImmediate);
                        break;
                    case (2):
                        Engine.Draw2D += new Engine.DelegateDraw2D(DrawWithScale);
                        break;
                    case (3):
                        Engine.DrawCamera2D += new Engine.DelegateDrawCamera2D(DrawCamera2D);
                        break;
                    case (4):
                        Engine.DrawCameraAdditiveBlending2D += new Engine.DelegateDrawCameraAdditiveBlending2D(DrawCameraAdditive2D);
                        break;
                }
                visible = true;
            }
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegate removal matches on target
        /// object and method, not on the delegate instance.
        /// </summary>
        public virtual void Hide()
        {
            if (visible)
            {
                switch (drawType)
                {
                    case (0):
                        Engine.Draw2D -= new Engine.DelegateDraw2D(Draw);
                        break;
                    case (1):
                        Engine.DrawImmediateStatic2D -= new Engine.DelegateDrawImmediateStatic2D(DrawImmediate);
                        break;
                    case (2):
                        Engine.Draw2D -= new Engine.DelegateDraw2D(DrawWithScale);
                        break;
                    case (3):
                        Engine.DrawCamera2D -= new Engine.DelegateDrawCamera2D(DrawCamera2D);
                        break;
                    case (4):
                        Engine.DrawCameraAdditiveBlending2D -= new Engine.DelegateDrawCameraAdditiveBlending2D(DrawCameraAdditive2D);
                        break;
                }
                visible = false;
            }
        }

        //Camera
        private void DrawCamera2D(SpriteBatch cameraSpriteBatch)
        {
            // The origin is the texture centre, so position marks the sprite's centre and rotation
            // turns around it; a 64 by 32 texture gets origin (32, 16).
            if (image != null)
                cameraSpriteBatch.Draw(image, position, null,
                    new Color(255, 255, 255, (int)alphaValue), rotation,
                    new Vector2(image.Width / 2, image.Height / 2), scale, SpriteEffects.None, layer);
        }
        /// <summary>
        /// Draws exactly like DrawCamera2D; only the engine pass that invokes it differs, the
        /// additive one for draw type 4.
        /// </summary>
        private void DrawCameraAdditive2D(SpriteBatch cameraSpriteBatch)
        {
            if (image != null)
                cameraSpriteBatch.Draw(image, position, null,
                    new Color(255, 255, 255, (int)alphaValue), rotation,
                    new Vector2(image.Width / 2, image.Height / 2), scale, SpriteEffects.None, layer);
        }

        //Normal
        protected void Draw(SpriteBatch spriteBatch)
        {
            // The destination width is widthLimit, so a sprite with widthLimit 50 on a
            // 100 wide texture shows its left half at natural size, while the height always stays
            // the full texture height.
            if (image != null)
                spriteBatch.Draw(image, new Rectangle((int)position.X, (int)position.Y, widthLimit, image.Height), 
                    new Rectangle(0, 0, widthLimit, heightLimit), new Color(255, 255, 255, (int)alphaValue), rotation, origin, 
                                                                                                                        SpriteEffects.None, layer);
        }

        /// <summary>
        /// Scales and rotates about the origin field, which starts at the top-left corner.
        /// </summary>
        protected void DrawWithScale(SpriteBatch spriteBatch)
        {
            if (image != null)
                spriteBatch.Draw(image, position, null, new Color(255, 255, 255, (int)alphaValue), rotation, origin, scale,
                                                                                                    SpriteEffects.None, layer);
        }

        /// <summary>
        /// Draws the full texture at position with alpha only, ignoring rotation, scale, origin,
        /// layer and the limits.
        /// </summary>
        protected void DrawImmediate(SpriteBatch spriteBatch)
        {
            if (image != null)
                spriteBatch.Draw(image, position, new Color(255, 255, 255, (int)alphaValue));
        }

        /// <summary>
        /// Reads the current button state, not a press transition, so it stays true on every update
        /// while the button is held over the sprite.
        /// </summary>
        public bool OnClick()
        {
            if (Mouse.GetState().LeftButton == ButtonState.Pressed && MouseOver())
                return true;
            return false;
        }

        /// <summary>
        /// Tests only while visible and textured: the mouse must lie in the full texture box
        /// measured from X and Y (limits, scale and rotation are not applied), and the pixel under
        /// it must pass HitAlpha.
        /// </summary>
        public bool MouseOver()
        {
            if (visible && image != null)
            {
                if (Mouse.GetState().X < X + image.Width && Mouse.GetState().X >= X && Mouse.GetState().Y >= Y &&
                    Mouse.GetState().Y <= Y + image.Height)
                {
                    if (HitAlpha(X, Y, image, Mouse.GetState().X, Mouse.GetState().Y))
                    {
                        return true;
                    }
                }
            }
           
            return false;
        }

        /// <summary>
        /// Copies the whole texture into memory on each call and reads the pixel at the mouse
        /// offset from (tx, ty). Example: a texture 32 wide at (100, 50) with the mouse at (105,
        /// 52) gives index 5 + 2 * 32 = 69. The top byte of the packed colour is its alpha, and
        /// only values above 20 count as a hit.
        /// </summary>
        public bool HitAlpha(float tx, float ty, Texture2D tex, int x, int y)
        {
            uint[] texData = new uint[tex.Width * tex.Height];
            tex.GetData<uint>(texData);

            // A mouse on the row just below the texture passes MouseOver's inclusive bottom test
            // but lands past the end of the array here, so it returns false.
            if ((x - (int)tx + (y - (int)ty) * tex.Width) < tex.Width * tex.Height)
                return ((texData[x - (int)tx + (y - (int)ty) * tex.Width] & 0xFF000000) >> 24) > 20;
            else
                return false;
        }
        
    }

    //Animated sprite
    class AnimatedSprite : Sprite
    {
        /// <summary>
        /// Prefix of each frame's asset name: frame 3 of folder "anim/" loads "anim/3". It must be
        /// set before the first interval elapses.
        /// </summary>
        string animationFolderName;
        byte currentFrameNumber;
        float timer;
        /// <summary>
        /// 1000 / 12, about 83.33 of the units added from ContentConsts.gameTimeMilliseconds, so
        /// twelve frame changes per second if those are milliseconds.
        /// </summary>
        float interval;
        /// <summary>
        /// Highest frame number loaded; frames 0 to maxNum are shown in turn.
        /// </summary>
        int maxNum;
        
        public string AnimationFolderName
        {
            get { return animationFolderName; }
            set { animationFolderName = value; }
        }

        /// <summary>
        /// The base constructor's Show call already dispatches to the override here and subscribes
        /// Animate; this second Show finds the sprite visible and does nothing. No texture exists
        /// until the first frame loads.
        /// </summary>
        public AnimatedSprite(float layer, int maxNum)
            : base(0, 0, layer)
        {
            InitDataMembers(maxNum);
            Show();
        }

        private void InitDataMembers(int maxNum)
        {
            this.maxNum = maxNum;
            currentFrameNumber = 0;
            timer = 0;
            interval = 1000f / 12;
        }

        /// <summary>
        /// Each time the accumulated time passes the interval, it loads the next frame and advances
        /// the counter. After frame maxNum, the next tick only wraps the counter to 0 without
        /// loading, so the last frame holds for an extra interval. With maxNum 2 the order is 0, 1,
        /// 2, hold, then 0 again.
        /// </summary>
        private void Animate()
        {
            timer += ContentConsts.gameTimeMilliseconds;
            if (timer > interval)
            {
                if (currentFrameNumber > maxNum)
                {
                    currentFrameNumber = 0;
                }
                else
                {
                    image = ContentConsts.theContentManager.Load<Texture2D>(animationFolderName + currentFrameNumber);
                    widthLimit = image.Width;
                    heightLimit = image.Height;
                    currentFrameNumber++;
                }
                // Resetting instead of subtracting the interval drops leftover time, so frames
                // change a little slower than the interval when updates overshoot it.
                timer = 0;
            }
        }

        /// <summary>
        /// Subscribes Animate only when the base Show will also subscribe a draw handler, keeping
        /// the two in step.
        /// </summary>
        public override void Show()
        {
            if (!visible)
            {
                Engine.GameUpdated += new Engine.DelegateGameUpdated(Animate);
            }
            base.Show();
        }
        public override void Hide()
        {
            if (visible)
            {
                Engine.GameUpdated -= new Engine.DelegateGameUpdated(Animate);
            }
            base.Hide();
        }
    }
}
