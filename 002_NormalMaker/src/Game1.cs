/*
 * Hosts the XNA game loop that displays the image. At startup it hands the content manager,
 * graphics device manager and sprite batch to the shared EffectRenderer, then opens the WinForms
 * control window with a reference to the game. Each frame it forwards Update and Draw to the
 * renderer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NormalMaker
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        ControlWindow controlWindow;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            spriteBatch = new SpriteBatch(this.GraphicsDevice);
            // The renderer is set up before the control window is created, so the window's
            // handlers find its effects already loaded.
            EffectRenderer.Instance.InitializeXNARelation(Content, graphics, spriteBatch);
            controlWindow = new ControlWindow(this);
            controlWindow.Show();

            this.Window.AllowUserResizing = true;

            base.Initialize();
        }

        /// <summary>
        /// Creates a second sprite batch, but the renderer keeps drawing with the one it was given
        /// in Initialize.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        protected override void UnloadContent()
        {
   
        }

        protected override void Update(GameTime gameTime)
        {
            // Pressing Back on the first gamepad closes the game.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                 this.Exit();
      
            EffectRenderer.Instance.Update(gameTime);

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            EffectRenderer.Instance.Draw(gameTime);

            base.Draw(gameTime);
        }
    }


}
