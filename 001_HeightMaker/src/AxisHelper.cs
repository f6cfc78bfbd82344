/*
 * Renders a model into an off-screen texture with an orthographic camera, near the lower-left
 * corner, then stretches that texture across the window. A single shared instance holds the device
 * manager, sprite batch, model and render target. Initialize must run first: it stores these,
 * sizes the target to the viewport and renders once. Later RenderModel calls with a new rotation
 * refresh the texture that Draw shows.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HeightMaker
{
    class AxisHelper
    {
        private Model model;
        private GraphicsDeviceManager gdManager;

        private SpriteBatch spriteBatch;
        private RenderTarget2D _primaryRenderTarget;
        private Point _currentRenderTargetSize;
        public Texture2D displayTexture;

        /// <summary>
        /// Singleton instance, accessed with AxisHelper.Instance
        /// </summary>
        static AxisHelper instance = new AxisHelper();
        /// <summary>
        /// The instance is created when the class is first used, and the private constructor blocks
        /// any other.
        /// </summary>
        public static AxisHelper Instance
        {
            get { return instance; }
        }
        private AxisHelper() { }

        /// <summary>
        /// Initialize helper
        /// </summary>
        /// <param name="model"></param>
        /// <param name="gdManager"></param>
        /// <param name="spriteBatch"></param>
        /// <param name="cameraRotationMatrix"></param>
        public void Initialize(Model model, GraphicsDeviceManager gdManager, SpriteBatch spriteBatch, Matrix cameraRotationMatrix)
        {
            this.gdManager = gdManager;
            this.model = model;
            this.spriteBatch = spriteBatch;

            // The render target takes the viewport size, so the pixel-unit projection in
            // RenderModel maps one unit to one pixel.
            Point size = new Point(gdManager.GraphicsDevice.Viewport.Width, gdManager.GraphicsDevice.Viewport.Height);

            InitializeRenderTargets(size);
            RenderModel(cameraRotationMatrix);
        }

        /// <summary>
        /// Stretches axisHelper.displayTexture to fill the back buffer of the mainwindow
        /// </summary>
        public void Draw()
        {
            spriteBatch.Begin();
            spriteBatch.Draw(displayTexture, new Rectangle(0, 0, gdManager.PreferredBackBufferWidth, gdManager.PreferredBackBufferHeight), Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Initialize target with size 
        /// </summary>
        /// <param name="size">Size of the Render Target</param>
        public void InitializeRenderTargets(Point size)
        {
            _currentRenderTargetSize = new Point(size.X, size.Y);
            // The depth-stencil buffer lets the meshes hide one another correctly while drawn into
            // the target.
            _primaryRenderTarget = new RenderTarget2D(gdManager.GraphicsDevice, _currentRenderTargetSize.X, _currentRenderTargetSize.Y, false, gdManager.GraphicsDevice.DisplayMode.Format, DepthFormat.Depth24Stencil8);
        }

        /// <summary>
        /// Render the model into the rendertarget.
        /// </summary>
        /// <param name="rotationMatrix"></param>
        public void RenderModel(Matrix rotationMatrix)
        {
            gdManager.GraphicsDevice.SetRenderTarget(_primaryRenderTarget);
            // Clearing to transparent leaves everything but the model see-through when Draw lays
            // the texture over the scene.
            gdManager.GraphicsDevice.Clear(Color.Transparent);

            Matrix[] modelTransforms = new Matrix[model.Bones.Count];
            Point size = new Point(gdManager.GraphicsDevice.Viewport.Width, gdManager.GraphicsDevice.Viewport.Height);
            model.CopyAbsoluteBoneTransformsTo(modelTransforms);
            // The origin sits at the viewport centre in pixel units; the halves use integer
            // division, so an 801-wide viewport spans -400 to 400.
            Matrix projectionMatrix = Matrix.CreateOrthographicOffCenter(-size.X / 2, size.X / 2, -size.Y / 2, size.Y / 2, 0, 1e6f);
            Matrix viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, 2000), Vector3.Zero, Vector3.Up);
            float dist = 75;
            // Places the model 75 pixels in from the bottom-left corner, e.g. (-325, -225, 150)
            // for an 800x600 viewport.
            Vector3 pos = new Vector3(-size.X / 2 + dist, -size.Y / 2 + dist, 150);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.View = viewMatrix;
                    effect.Projection = projectionMatrix;
                    // Rotation comes first, so the model turns about its own origin before it is
                    // moved to the corner.
                    effect.World = rotationMatrix * modelTransforms[mesh.ParentBone.Index] * Matrix.CreateTranslation(pos);
                }
                mesh.Draw();
            }
            gdManager.GraphicsDevice.SetRenderTarget(null);
            // displayTexture refers to the render target itself, so each RenderModel call changes
            // what Draw shows.
            displayTexture = _primaryRenderTarget;
        }
    }
}
