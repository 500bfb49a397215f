/*
 * Runs the game loop and acts as a static event hub. Other code subscribes to the static draw and
 * update events. Each frame, Update raises GameUpdated, and Draw raises either the 2D sprite
 * events or the 3D event, depending on MainDatabase.is3DSceneActive. Start-up stores the graphics
 * manager, content manager, services, device, screen size and viewport in Constants.ContentConsts
 * for the rest of the program. It then seeds the logbook, item and news bases and shows the main
 * menu. The 2D path runs up to six SpriteBatch passes in a fixed order, so later passes draw over
 * earlier ones. Exiting is requested through QuitGame and carried out on the next Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OpenSea
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Engine : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Created in the constructor; Initialize reads its device and sets the back-buffer size
        /// through it.
        /// </summary>
        GraphicsDeviceManager graphics;

        /// <summary>
        /// Cached in Initialize and used by Draw to clear the screen and to set the 3D render
        /// states.
        /// </summary>
        GraphicsDevice device;

        /// <summary>
        /// Used only for the three camera-transformed passes in Draw, each begun with
        /// Camera2D.Transform.
        /// </summary>
        SpriteBatch cameraSpriteBatch2D;


        /// <summary>
        /// Used for the three screen-space passes in Draw. They have no transform and run after the
        /// camera passes, so what they draw covers the camera scene.
        /// </summary>
        SpriteBatch spriteBatch2D;


        /// <summary>
        /// Set by QuitGame and checked in Update, which then calls Exit. It is static so QuitGame
        /// can be called without a reference to the Engine instance.
        /// </summary>
        static bool quit;
        #region Events

        #region Draw2D

        #region DrawCameraChaining

        /// <summary>
        /// Handlers get the camera batch while it is open in BackToFront mode with alpha blending;
        /// they only queue sprites, because Draw begins and ends the batch around them.
        /// </summary>
        public delegate void DelegateDrawCamera2D(SpriteBatch cameraSpriteBatch2D);
        /// <summary>
        /// Handler type for the additive pass: colors drawn here are added to what is already on
        /// screen, so dark pixels change the result very little.
        /// </summary>
        public delegate void DelegateDrawCameraAdditiveBlending2D(SpriteBatch cameraSpriteBatch2D);


        /// <summary>
        /// Backing fields for the public events, which Draw invokes directly. LoadContent attaches
        /// an empty handler to each of these two, so they are never null when Draw invokes them
        /// without a check.
        /// </summary>
        static DelegateDrawCamera2D drawCamera2D;
        static DelegateDrawCameraAdditiveBlending2D drawCameraAdditiveBlending2D;

        /// <summary>
        /// Custom accessors forward to the static field, so subscribing extends a multicast chain;
        /// removing a handler that was never added leaves the chain unchanged.
        /// </summary>
        public static event DelegateDrawCamera2D DrawCamera2D
        {
            add
            {
                drawCamera2D += value;
            }
            remove
            {
                drawCamera2D -= value;
            }
        }

        public static event DelegateDrawCameraAdditiveBlending2D DrawCameraAdditiveBlending2D
        {
            add
            {
                drawCameraAdditiveBlending2D += value;
            }
            remove
            {
                drawCameraAdditiveBlending2D -= value;
            }
        }

        #endregion
        #region DrawDynamic

        /// <summary>
        /// Handlers draw in screen space with BackToFront sorting, so the layer depth they pass,
        /// not the order of their calls, decides which sprite covers which.
        /// </summary>
        public delegate void DelegateDraw2D(SpriteBatch spriteBatch);


        /// <summary>
        /// No default handler is attached to this one here, so a subscriber must exist before Draw
        /// runs a 2D frame, or the invocation throws NullReferenceException.
        /// </summary>
        static DelegateDraw2D draw2D;


        public static event DelegateDraw2D Draw2D
        {
            add
            {
                draw2D += value;
            }
            remove
            {
                draw2D -= value;
            }
        }


        #endregion

        #region DrawImmediateChaining

        /// <summary>
        /// Handlers draw through the camera batch in Deferred mode, so sprites appear in call
        /// order. This is the first camera pass, so it lies under the other two camera passes.
        /// </summary>
        public delegate void DelegateDrawImmediate2D(SpriteBatch spriteBatch);

        /// <summary>
        /// No default handler is attached here, so while the 2D camera is active a subscriber must
        /// exist before Draw is reached.
        /// </summary>
        static DelegateDrawImmediate2D drawImmediate2D;

        public static event DelegateDrawImmediate2D DrawImmediate2D
        {
            add
            {
                drawImmediate2D += value;
            }
            remove
            {
                drawImmediate2D -= value;
            }
        }

        #endregion
        #region DrawImmediateStatic

        /// <summary>
        /// The last screen-space pass, Deferred and alpha-blended, so its output covers everything
        /// else in the 2D frame.
        /// </summary>
        public delegate void DelegateDrawImmediateStatic2D(SpriteBatch spriteBatch);

        static DelegateDrawImmediateStatic2D drawImmediateStatic2D;


        public static event DelegateDrawImmediateStatic2D DrawImmediateStatic2D
        {
            add
            {
                drawImmediateStatic2D += value;
            }
            remove
            {
                drawImmediateStatic2D -= value;
            }
        }


        #endregion
        #region DrawImmediateStaticTranslucent

        /// <summary>
        /// Handlers run in the screen-space pass just before the static pass, so their sprites lie
        /// under DrawImmediateStatic2D output.
        /// </summary>
        public delegate void DelegateDrawImmediateStaticTranslucent2D(SpriteBatch spriteBatch);

        static DelegateDrawImmediateStaticTranslucent2D drawImmediateStaticTranslucent2D;

        public static event DelegateDrawImmediateStaticTranslucent2D DrawImmediateStaticTranslucent2D
        {
            add
            {
                drawImmediateStaticTranslucent2D += value;
            }
            remove
            {
                drawImmediateStaticTranslucent2D -= value;
            }
        }
        #endregion

        #endregion

        #region Draw3D

        /// <summary>
        /// Handlers draw 3D geometry after Draw has selected the Textured technique, set the world,
        /// view and projection parameters and enabled depth testing.
        /// </summary>
        public delegate void DelegateDraw3D();

        /// <summary>
        /// Invoked without a null check while is3DSceneActive is true, so a subscriber is needed
        /// before the 3D scene is switched on.
        /// </summary>
        static DelegateDraw3D draw3D;


        public static event DelegateDraw3D Draw3D
        {
            add
            {
                draw3D += value;
            }
            remove
            {
                draw3D -= value;
            }
        }

        #endregion
        #region GameUpdated

        /// <summary>
        /// Raised once per Update after gameTime and gameTimeMilliseconds are stored, so handlers
        /// can read this frame's timing from ContentConsts.
        /// </summary>
        public delegate void DelegateGameUpdated();

        /// <summary>
        /// Invoked in every Update with no null check and no default handler here, so some
        /// subscriber must stay attached from the first frame on.
        /// </summary>
        static DelegateGameUpdated gameUpdated;

        public static event DelegateGameUpdated GameUpdated
        {
            add
            {
                gameUpdated += value;
            }
            remove
            {
                gameUpdated -= value;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Publishes the graphics manager before Initialize runs, so code that reads
        /// ContentConsts.graphics during start-up finds it set.
        /// </summary>
        public Engine()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            OpenSea.Constants.ContentConsts.graphics = graphics;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The device exists by now because the GraphicsDeviceManager creates it before
            // Initialize is called.
            device = graphics.GraphicsDevice;

            IsMouseVisible = true;

            // Requested back-buffer size. ApplyChanges makes it take effect now, and LoadContent
            // later copies these values into gameWidth and gameHeight.
            graphics.PreferredBackBufferWidth = 946;
            graphics.PreferredBackBufferHeight = 731;
            graphics.ApplyChanges();

            // base.Initialize calls LoadContent, so everything in LoadContent runs after the back
            // buffer has been resized.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Assigned first because other types load assets through it; WindowCargo's static
            // constructor, for example, loads a font through it.
            OpenSea.Constants.ContentConsts.theContentManager = Content;

            OpenSea.Constants.ContentConsts.services = Services;

            MainDatabase.PlayerShip.ChangePlayerShipToFleut();

            MainDatabase.Stores.SantoDomingoStore.Update();
            MainDatabase.Taverns.Update();

            OpenSea.MainMenuScene.Show();


            OpenSea.GameInterface.Hide();


            // device, gameWidth and gameHeight are set only at this point, so code that reads them
            // must not run earlier in this method; WindowCargo.Hide, for one, reads gameHeight.
            Constants.ContentConsts.device = device;

            Constants.ContentConsts.gameWidth = graphics.PreferredBackBufferWidth;
            Constants.ContentConsts.gameHeight = graphics.PreferredBackBufferHeight;

            #region LOG_FILL_STATION
            // Seeds the logbook with six subjects keyed "0" to "5"; each text carries explicit
            // CR-LF line breaks.
            MainDatabase.Logbook.noteBase.Add(new LogbookSubject("0",

"Praesent tempus iaculis est vel dignissim.\r\nUt vel ligula nisi, a blandit diam. Etiam \r\nmalesuada quam quis justo nadipiscing\r\nvenenatis.\r\n\r\nCurabitur congue, diam id blandit adipisci,\r\njusto lacus commodo enim."));

            MainDatabase.Logbook.noteBase.Add(new LogbookSubject("1",

"Lorem ipsum dolor sit amet, consectetur\r\nconsectetur adipiscing elit. In dui mi,\r\nconvallis eget euismod a, vestibulum\r\nnec nulla. \r\n\r\nCras sodales, augue nec commodo."));

            MainDatabase.Logbook.noteBase.Add(new LogbookSubject("2",

"Praesent tempus iaculis est vel dignissim.\r\nUt vel ligula nisi, a blandit diam. Etiam \r\nmalesuada quam quis justo nadipiscing\r\nvenenatis.\r\n\r\nCurabitur congue, diam id blandit adipisci,\r\njusto lacus commodo enim."));

            MainDatabase.Logbook.noteBase.Add(new LogbookSubject("3",

"Lorem ipsum dolor sit amet, consectetur\r\nconsectetur adipiscing elit. In dui mi,\r\nconvallis eget euismod a, vestibulum\r\nnec nulla. \r\n\r\nCras sodales, augue nec commodo."));

            MainDatabase.Logbook.noteBase.Add(new LogbookSubject("4",

"Praesent tempus iaculis est vel dignissim.\r\nUt vel ligula nisi, a blandit diam. Etiam \r\nmalesuada quam quis justo nadipiscing\r\nvenenatis.\r\n\r\nCurabitur congue, diam id blandit adipisci,\r\njusto lacus commodo enim."));

            MainDatabase.Logbook.noteBase.Add(new LogbookSubject("5",

"Lorem ipsum dolor sit amet, consectetur\r\nconsectetur adipiscing elit. In dui mi,\r\nconvallis eget euismod a, vestibulum\r\nnec nulla. \r\n\r\nCras sodales, augue nec commodo."));


  // Registers four items, each with a name, a description and two sprite asset paths.
  MainDatabase.Items.AddToBase("Parrot", "A parrot", "Sprites/interface/items/parrot", "Sprites/interface/items/parrotOverlay");
    MainDatabase.Items.AddToBase("Map", "A treasure map", "Sprites/interface/items/map", "Sprites/interface/items/mapOverlay");
    MainDatabase.Items.AddToBase("Book", "A logbook", "Sprites/interface/items/book", "Sprites/interface/items/bookOverlay");
    MainDatabase.Items.AddToBase("Mixture", "Nothing special", "Sprites/interface/items/medicine", "Sprites/interface/items/medicineOverlay");
            #endregion

    // Removes the Map item registered above and registers it again with the same arguments.
    MainDatabase.Items.RemoveFromBase("Map");
    MainDatabase.Items.AddToBase("Map", "A treasure map", "Sprites/interface/items/map", "Sprites/interface/items/mapOverlay");

    // Adds one entry to the news base.
    MainDatabase.News.AddToBase("Slava");


            // Sizes the 2D camera from the viewport. Both sprite batches must exist before the
            // first Draw, which uses them unconditionally.
            Camera2D.Initialize(GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
            cameraSpriteBatch2D = new SpriteBatch(GraphicsDevice);
            spriteBatch2D = new SpriteBatch(GraphicsDevice);

            Constants.ContentConsts.viewport = graphics.GraphicsDevice.Viewport;

            // Clears the exit flag, so any earlier QuitGame call is discarded.
            quit = false;

            // Start-up begins on the 2D path of Draw.
            MainDatabase.is3DSceneActive = false;

            FadeScene.FadeFromBlack();

            // Attaches empty handlers so that these four delegates are never null when Draw
            // invokes them; subscribers added elsewhere run alongside them.
            drawCamera2D += new DelegateDrawCamera2D(Engine_DrawCamera2D);
            drawCameraAdditiveBlending2D += 
                new DelegateDrawCameraAdditiveBlending2D(Engine_DrawCameraAdditiveBlending2D);
            drawImmediateStatic2D += new DelegateDrawImmediateStatic2D(Engine_DrawImmediateStatic2D);
            drawImmediateStaticTranslucent2D += new DelegateDrawImmediateStaticTranslucent2D(Engine_DrawImmediateStaticTranslucent2D);
        }

        /// <summary>
        /// Empty placeholder handler that keeps drawImmediateStaticTranslucent2D non-null.
        /// </summary>
        void Engine_DrawImmediateStaticTranslucent2D(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Empty default for drawImmediateStatic2D; it stays attached so the chain is non-null.
        /// </summary>
        void Engine_DrawImmediateStatic2D(SpriteBatch spriteBatch)
        {
        }

        void Engine_DrawCameraAdditiveBlending2D(SpriteBatch cameraSpriteBatch2D)
        {
        }

        void Engine_DrawCamera2D(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Exit only requests the shutdown, so the rest of this Update, including GameUpdated,
            // still runs.
            if(quit)
                Exit();

            OpenSea.Constants.ContentConsts.gameTime = gameTime;

            // Elapsed frame time in milliseconds as a float; with XNA's default fixed step of 1/60
            // s this is about 16.67.
            Constants.ContentConsts.gameTimeMilliseconds =
                (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // Runs the per-frame logic that other types subscribe, such as a window's
            // UpdateContent, in the order the handlers were added.
            gameUpdated();

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The screen is cleared every frame before either path draws.
            device.Clear(Color.CornflowerBlue);

            #region draw2D

            if (!MainDatabase.is3DSceneActive)
            {
                // When is2DCameraActive is false, all three camera passes are skipped, so
                // drawImmediate2D, drawCamera2D and the additive chain are not invoked.
                if (MainDatabase.is2DCameraActive)
                {
                    // SaveStateMode.SaveState restores the device render states at End, so each
                    // pass leaves the device as it found it.
                    cameraSpriteBatch2D.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState, Camera2D.Transform);
                    drawImmediate2D(cameraSpriteBatch2D);
                    cameraSpriteBatch2D.End();

                    // Depth sorts only within this pass; the whole pass still draws over the
                    // Deferred pass above because it is ended later.
                    cameraSpriteBatch2D.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.SaveState, Camera2D.Transform);
                    drawCamera2D(cameraSpriteBatch2D);
                    cameraSpriteBatch2D.End();

                    // This additive pass follows the alpha-blended camera passes, so it adds onto
                    // the camera scene already drawn.
                    cameraSpriteBatch2D.Begin(SpriteBlendMode.Additive, SpriteSortMode.BackToFront, SaveStateMode.SaveState, Camera2D.Transform);
                    drawCameraAdditiveBlending2D(cameraSpriteBatch2D);
                    cameraSpriteBatch2D.End();
                }

                #region NoCameraDraw

                // The screen-space passes follow the camera passes and always cover them; this
                // first one sorts by layer depth.
                spriteBatch2D.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.SaveState);
                    draw2D(spriteBatch2D);
                spriteBatch2D.End();


                spriteBatch2D.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                    drawImmediateStaticTranslucent2D(spriteBatch2D);
                spriteBatch2D.End();

                spriteBatch2D.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                drawImmediateStatic2D(spriteBatch2D);
                spriteBatch2D.End();

                #endregion
            }
            else
            {
                // Hides the navbar, buttons and status readouts on every 3D frame, so the 2D
                // interface cannot stay visible over the 3D scene.
                GameInterface.Hide();

                    Matrix world = Matrix.Identity;

                    // The technique and the matrices are set before draw3D, so handlers draw with
                    // the current camera.
                    Engine3D.Effect3D.CurrentTechnique = Engine3D.Effect3D.Techniques["Textured"];
                    Engine3D.Effect3D.Parameters["xWorld"].SetValue(world);
                    Engine3D.Effect3D.Parameters["xView"].SetValue(Engine3D.ViewMatrix);
                    Engine3D.Effect3D.Parameters["xProjection"].SetValue(Engine3D.ProjectionMatrix);

                    // The same matrices are also stored in MainDatabase for code that needs them
                    // outside Draw.
                    OpenSea.MainDatabase.projectionMatrix = Engine3D.ProjectionMatrix;
                    OpenSea.MainDatabase.viewMatrix = Engine3D.ViewMatrix;

                // Depth testing is turned on, and blending and alpha testing off, for the 3D
                // geometry.
                device.RenderState.DepthBufferEnable = true;
                device.RenderState.AlphaBlendEnable = false;
                device.RenderState.AlphaTestEnable = false;


                    draw3D();
            }
            #endregion
            

            // base.Draw draws any registered drawable game components after the scene.
            base.Draw(gameTime);
        }

        /// <summary>
        /// Only sets the flag; the game exits on the next Update.
        /// </summary>
        public static void QuitGame()
        {
            quit = true;
        }
    }
}
