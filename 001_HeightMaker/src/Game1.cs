namespace HeightMaker
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        

        private MainForm mainForm;
        private FrameRateCounter frameRateCounter;        

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Square 768 back buffer. ModelRenderer sizes its render targets and fit scale from
            // these preferred values.
            graphics.PreferredBackBufferWidth = 768;
            graphics.PreferredBackBufferHeight = 768;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {            
            spriteBatch = new SpriteBatch(GraphicsDevice);
            
            // Create singletons
            ModelRenderer.Instance.InitializeXNARelation(Content, graphics, spriteBatch);
            AxisHelper.Instance.Initialize(Content.Load<Model>(@"Models\AxisHelper"), graphics, spriteBatch, ModelRenderer.Instance.Camera.cameraRotationMatrix);

            // show form
            mainForm = new MainForm(this);
            mainForm.Show();

            // show framerate
            frameRateCounter = new FrameRateCounter(this);

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {           
            ModelRenderer.Instance.Update();

            frameRateCounter.Update(gameTime);

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            ModelRenderer.Instance.Draw();

            AxisHelper.Instance.Draw();

            frameRateCounter.Draw(this.spriteBatch, gameTime);

            // Restores the depth and blend states after the frame rate counter draws, since sprite
            // drawing can change them before the next frame's 3D draw.
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            this.graphics.GraphicsDevice.BlendState = BlendState.Opaque;

            base.Draw(gameTime);
        }
    }
}
