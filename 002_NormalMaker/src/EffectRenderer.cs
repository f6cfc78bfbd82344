/*
 * Runs a single shared GPU image pipeline for the editor. The game's content manager, graphics
 * device manager and sprite batch are passed in once through InitializeXNARelation, which then
 * loads every named effect and builds a unit quad. Effect wrappers set their parameters and call
 * RenderWithEffect, which draws that quad with the effect into one of the renderer's render
 * targets and returns the target as the new texture. OriginalTexture, WorkingTexture and
 * DisplayTexture hold the editing states, and Draw shows whichever one DrawnChoiceTexture selects.
 * InitializeRenderTargets must run for each new image before rendering, because it sizes the
 * targets and the back buffer to that image.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace NormalMaker
{
    class EffectRenderer
    {
        /// <summary>
        /// Created eagerly, but every XNA-dependent field stays null until InitializeXNARelation is
        /// called.
        /// </summary>
        private static EffectRenderer instance = new EffectRenderer();
        /// <summary>
        /// Keyed by the same names the wrappers are constructed with; LoadEffects fills it.
        /// </summary>
        Dictionary<string, IEffectWrapper> effects = new Dictionary<string, IEffectWrapper>();
      
        /// <summary>
        /// WorkingTexture is the input the current effect is re-run on, and DisplayTexture is the
        /// latest result; either can be one of the render targets below, so later renders can
        /// overwrite its pixels.
        /// </summary>
        public Texture2D OriginalTexture;
        public Texture2D WorkingTexture;
        public Texture2D DisplayTexture;
        public Texture2D TempTexture;
        public Effect emptyEffect;

        /// <summary>
        /// Selects which texture Draw stretches over the back buffer.
        /// </summary>
        public DrawnTexture DrawnChoiceTexture = DrawnTexture.Display;

        ContentManager _contentManager;
        public GraphicsDeviceManager _graphicsDeviceManager;
        SpriteBatch _spriteBatch;

        /// <summary>
        /// All four are sized to the current image by InitializeRenderTargets and use
        /// PreserveContents, so a target keeps its pixels while another one is being drawn into.
        /// </summary>
        public RenderTarget2D _primaryRenderTarget;
        public RenderTarget2D _secondaryRenderTarget;
        public RenderTarget2D _RenderTarget3;
        public RenderTarget2D _RenderTarget4;       
        /// <summary>
        /// Records which target the last RenderWithEffect call drew into, and so which one it
        /// returned.
        /// </summary>
        public RT currentRT = RT.prim;
        /// <summary>
        /// Image size in pixels; DrawBaseQuad and the blur offsets divide by it, so it must be set
        /// by InitializeRenderTargets before any rendering.
        /// </summary>
        public Point _currentRenderTargetSize;

        /// <summary>
        /// A flat rectangle in 3D with its four corners, vertex data and index list, used as the
        /// full-screen surface every effect is drawn onto.
        /// </summary>
        public struct Quad
        {
            public Vector3 Origin;
            public Vector3 UpperLeft;
            public Vector3 LowerLeft;
            public Vector3 UpperRight;
            public Vector3 LowerRight;
            public Vector3 Normal;
            public Vector3 Up;
            public Vector3 Left;
            public VertexPositionNormalTexture[] Vertices;
            public short[] Indexes;

            /// <summary>
            /// With origin zero, normal Backward, up Up and size 1 by 1, Left is
            /// Cross((0,0,1),(0,1,0)) = (-1,0,0), giving corners from (-0.5,-0.5,0) to (0.5,0.5,0).
            /// </summary>
            public Quad(Vector3 origin, Vector3 normal, Vector3 up, float width, float height)
            {
                Vertices = new VertexPositionNormalTexture[4];
                Indexes = new short[6];

                Origin = origin;
                Normal = normal;
                Up = up;

                // create the other 3 points.
                Left = Vector3.Cross(normal, Up);
                // The top edge's midpoint sits half the height above the origin; the corners are
                // then found by stepping half the width along Left and one full height down.
                Vector3 uppercenter = (Up * height / 2) + origin;
                UpperLeft = uppercenter + (Left * width / 2);
                UpperRight = uppercenter - (Left * width / 2);
                LowerLeft = UpperLeft - (Up * height);
                LowerRight = UpperRight - (Up * height);

                FillVertices();
            }

            /// <summary>
            /// Maps the whole texture onto the quad, with v = 0 at the upper edge, so the image is
            /// not flipped vertically.
            /// </summary>
            private void FillVertices()
            {
                //// Fill in texture coordinates to display full texture
                //// on quad
                Vector2 textureUpperLeft = new Vector2(0.0f, 0.0f);
                Vector2 textureUpperRight = new Vector2(1.0f, 0.0f);
                Vector2 textureLowerLeft = new Vector2(0.0f, 1.0f);
                Vector2 textureLowerRight = new Vector2(1.0f, 1.0f);

                // Provide a normal for each vertex
                for (int i = 0; i < Vertices.Length; i++)
                {
                    Vertices[i].Normal = Normal;
                }

                // Set the position and texture coordinate for each
                // vertex
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerLeft;
                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperLeft;
                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerRight;
                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperRight;

                // Set The indices
                Indexes[0] = 0;
                Indexes[1] = 1;
                Indexes[2] = 2;
                Indexes[3] = 2;
                Indexes[4] = 1;
                Indexes[5] = 3;
            }
        }

        Quad quad;
        Matrix Projection;

        public Dictionary<string, IEffectWrapper> Effects
        {
            get { return effects; }
        }

        IEffectWrapper currentEffect;
        public IEffectWrapper CurrentEffect
        {
            get => currentEffect;
            set => currentEffect = value;
        }

        public static EffectRenderer Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Private, so Instance is the only way to get a renderer.
        /// </summary>
        private EffectRenderer()
        {

        }


        /// <summary>
        /// Must be called once: LoadEffects adds to the dictionary with Add, which throws on a key
        /// that already exists.
        /// </summary>
        public void InitializeXNARelation(ContentManager contentManager, GraphicsDeviceManager graphicsDeviceManager, SpriteBatch spriteBatch)
        {
            _contentManager = contentManager;
            _graphicsDeviceManager = graphicsDeviceManager;
            _spriteBatch = spriteBatch;

            LoadEffects();
            InitBaseQuad();
        }

        public void Update(GameTime gameTime)
        {

        }

        /// <summary>
        /// Fills the whole preferred back buffer with the chosen texture, stretched, and draws
        /// TempTexture as a 100 by 100 thumbnail in the top-left corner; neither is drawn unless
        /// the chosen texture passes the validity check.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            Texture2D drawBackground;
            switch(DrawnChoiceTexture)
            {
                case DrawnTexture.Working:
                    drawBackground = WorkingTexture;
                    break;
                case DrawnTexture.Original:
                    drawBackground = OriginalTexture;
                    break;
                case DrawnTexture.Display:
                    drawBackground = DisplayTexture;
                    break;
                default:
                    throw new Exception("Wrong draw choice texture data.");
            }

            _graphicsDeviceManager.GraphicsDevice.Clear(Color.CornflowerBlue);
            _spriteBatch.Begin();
            if(RuntimeTextureLoader.isTextureValid(drawBackground))
            {
                _spriteBatch.Draw(drawBackground, new Rectangle(0, 0, _graphicsDeviceManager.PreferredBackBufferWidth, _graphicsDeviceManager.PreferredBackBufferHeight), Color.White);
                _spriteBatch.Draw(TempTexture, new Rectangle(0, 0, 100, 100), Color.White);
            }
            _spriteBatch.End();
        }

        /// <summary>
        /// Every shader is loaded through the content manager; HSV gets two effects, one for each
        /// conversion direction.
        /// </summary>
        public void LoadEffects()
        {
            emptyEffect = _contentManager.Load<Effect>("Content\\Effects\\EmptyEffect");

            effects.Add("Grayscale", new GrayScaleEffectWrapper("Grayscale", _contentManager.Load<Effect>("Content/Effects/Grayscale")));
            effects.Add("NormalFromHeight", new NormalFromHeightEffectWrapper("NormalFromHeight", _contentManager.Load<Effect>("Content/Effects/NormalFromHeight")));
            effects.Add("Invert", new InvertEffectWrapper("Invert", _contentManager.Load<Effect>("Content/Effects/Invert")));
            effects.Add("GaussianBlur", new GaussianBlurEffectWrapper("GaussianBlur", _contentManager.Load<Effect>("Content/Effects/GaussianBlur")));
            effects.Add("Gamma", new GammaEffectWrapper("Gamma", _contentManager.Load<Effect>("Content/Effects/Gamma")));
            effects.Add("Median", new MedianEffectWrapper("Median", _contentManager.Load<Effect>("Content/Effects/Median")));
            effects.Add("Sobel", new SobelEffectWrapper("Sobel", _contentManager.Load<Effect>("Content/Effects/Sobel")));
            effects.Add("HSV", new HSVEffectWrapper("HSV", _contentManager.Load<Effect>("Content/Effects/HSVtoRGB"), _contentManager.Load<Effect>("Content/Effects/RGBtoHSV")));
        }

        /// <summary>
        /// Passes the source through the pass-through effect, so the copy lives in one of the
        /// renderer's render targets, not in a new texture.
        /// </summary>
        public Texture2D CopyTexture(Texture2D source)
        {
            emptyEffect.Parameters["SrcTexture"].SetValue(source);
            return RenderWithEffect(emptyEffect, source);
        }

        /// <summary>
        /// Commits the on-screen result: it becomes the new working input and the current effect is
        /// run again on it.
        /// </summary>
        public void ApplyEffectOnWorkingTexture()
        {
            WorkingTexture = DisplayTexture;
            DisplayTexture = CurrentEffect.ApplyEffectOnTexture(WorkingTexture);
        }

        /// <summary>
        /// Re-runs the current effect on the unchanged working texture after a parameter change;
        /// any failure, for example when no image is loaded yet, is shown in a message box and
        /// DisplayTexture stays as it was.
        /// </summary>
        public void UpdateDisplayTexture()
        {
            try
            {
                DisplayTexture = CurrentEffect.ApplyEffectOnTexture(WorkingTexture);
            }catch(Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Can't change parameters on empty canvas.", "Parameter change error:" + e.Message);
            }
        }

        /// <summary>
        /// Call whenever a new image is loaded, before any effect is rendered, so the targets and
        /// the size used for texel offsets match that image.
        /// </summary>
        public void InitializeRenderTargets(Texture2D textureToSize)
        {
            _currentRenderTargetSize = new Point(textureToSize.Width, textureToSize.Height);

            // The targets of the previous image are released before they are replaced.
            _primaryRenderTarget?.Dispose();
            _secondaryRenderTarget?.Dispose();
            _RenderTarget3?.Dispose();
            _RenderTarget4?.Dispose();

            // Each target matches the image size, uses the display's format with no mipmaps and a
            // 24-bit depth buffer, and keeps its contents between uses.
            _primaryRenderTarget = new RenderTarget2D(_graphicsDeviceManager.GraphicsDevice, _currentRenderTargetSize.X, _currentRenderTargetSize.Y, false, _graphicsDeviceManager.GraphicsDevice.DisplayMode.Format, DepthFormat.Depth24, 0, RenderTargetUsage.PreserveContents);
            _secondaryRenderTarget = new RenderTarget2D(_graphicsDeviceManager.GraphicsDevice, _currentRenderTargetSize.X, _currentRenderTargetSize.Y, false, _graphicsDeviceManager.GraphicsDevice.DisplayMode.Format, DepthFormat.Depth24, 0, RenderTargetUsage.PreserveContents);
            _RenderTarget3 = new RenderTarget2D(_graphicsDeviceManager.GraphicsDevice, _currentRenderTargetSize.X, _currentRenderTargetSize.Y, false, _graphicsDeviceManager.GraphicsDevice.DisplayMode.Format, DepthFormat.Depth24, 0, RenderTargetUsage.PreserveContents);
            _RenderTarget4 = new RenderTarget2D(_graphicsDeviceManager.GraphicsDevice, _currentRenderTargetSize.X, _currentRenderTargetSize.Y, false, _graphicsDeviceManager.GraphicsDevice.DisplayMode.Format, DepthFormat.Depth24, 0, RenderTargetUsage.PreserveContents);

          
            // Resizes the window's back buffer so the image fits on the display without changing
            // its aspect ratio.
            SetBackBufferToFitScaledTextureFully(textureToSize);
        }

        /// <summary>
        /// Draws renderEffect over the quad into a render target and returns that target; the
        /// effect's parameters, including its source texture, must already be set by the caller.
        /// </summary>
        public Texture2D RenderWithEffect(Effect renderEffect, Texture2D srcTexture)
        {           
            // The output goes to the primary target unless the source is the primary target
            // itself, in which case it goes to the secondary one, so a pass never reads from the
            // target it writes to.
            if (srcTexture != _primaryRenderTarget)
             {
                _graphicsDeviceManager.GraphicsDevice.SetRenderTarget(_primaryRenderTarget);
                currentRT = RT.prim;
            }
            else if(srcTexture !=  _secondaryRenderTarget)
            {
                _graphicsDeviceManager.GraphicsDevice.SetRenderTarget(_secondaryRenderTarget);
                currentRT = RT.sec;
            }
            else if(srcTexture != _RenderTarget3)
            {
                _graphicsDeviceManager.GraphicsDevice.SetRenderTarget(_RenderTarget3);
                currentRT = RT.tri;
            }
            else if(srcTexture != _RenderTarget4)
            {
                _graphicsDeviceManager.GraphicsDevice.SetRenderTarget(_RenderTarget4);
                currentRT = RT.cetiri;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("No free render targets.");
                return srcTexture;
            }

            DrawBaseQuad(renderEffect, _graphicsDeviceManager.GraphicsDevice);
            // Restores the back buffer as the target so that the returned render target can be
            // sampled as a texture.
            _graphicsDeviceManager.GraphicsDevice.SetRenderTarget(null);

            switch (currentRT)
            {
                case RT.prim:
                    return _primaryRenderTarget;
                case RT.sec:
                    return _secondaryRenderTarget;
               case RT.tri:
                    return _RenderTarget3;

                case RT.cetiri:
                    return _RenderTarget4;
                default:
                    return srcTexture;
            }
        }

        /// <summary>
        /// Toggles only between the primary and secondary targets; any other value is left
        /// unchanged.
        /// </summary>
        public void SwitchCurrentRT()
        {
            switch(currentRT)
            {
                case RT.prim:
                    currentRT = RT.sec;
                    break;
                case RT.sec:
                    currentRT = RT.prim;
                    break;
            }
        }

        public void InitBaseQuad()
        {
            quad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1, 1);
        }

        public void DrawBaseQuad(Effect renderEffect, GraphicsDevice graphicsDevice)
        {
            // One view unit spans the whole image, so half a pixel is 0.5 divided by the size,
            // e.g. 0.5 / 512 = 0.00098 for a 512-pixel-wide image.
            float moveLeft = 0.5f / _currentRenderTargetSize.X; //need to move image by half pixel left
            float moveUp = 0.5f / _currentRenderTargetSize.Y;
            // The orthographic volume spans exactly the unit quad, -0.5 to 0.5 in x and y, shifted
            // by that half pixel, so the quad fills the render target.
            Projection = Matrix.CreateOrthographicOffCenter(-0.5f + moveLeft, 0.5f + moveLeft, -0.5f - moveUp, 0.5f - moveUp, -0.01f, 4f);

            // Draw the quad.
            foreach (EffectPass pass in renderEffect.CurrentTechnique.Passes)
            {
                // The matrix is set before each pass is applied, so each pass draws with this
                // projection.
                renderEffect.Parameters["MatrixTransform"].SetValue(Projection);
                pass.Apply();
                graphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>
                (PrimitiveType.TriangleList, quad.Vertices, 0, 4, quad.Indexes, 0, 2);
            }
        }

        /// <summary>
        /// Halves both sides together until the image fits the display, e.g. 5000 by 3000 on 1920
        /// by 1080 goes to 2500 by 1500 and then 1250 by 750.
        /// </summary>
        public void SetBackBufferToFitScaledTexture(Texture2D textureToSize)
        {
            Point availableSize = new Point(_graphicsDeviceManager.GraphicsDevice.DisplayMode.Width, _graphicsDeviceManager.GraphicsDevice.DisplayMode.Height);
            Point resultScale = new Point(textureToSize.Width, textureToSize.Height);

            if (resultScale.X <= availableSize.X && resultScale.Y <= availableSize.Y)
            {
                SetBackBufferToPointSize(resultScale);
                return;
            }

            while (resultScale.Y > availableSize.Y || resultScale.X > availableSize.X)
            {
                resultScale.Y /= 2;
                resultScale.X /= 2;
            }

            SetBackBufferToPointSize(resultScale);
        }

        /// <summary>
        /// Images that already fit keep their own size; larger ones are scaled down to the largest
        /// size with the same aspect ratio that fits.
        /// </summary>
        public void SetBackBufferToFitScaledTextureFully(Texture2D textureToSize)
        {
            Point availableSize = new Point(_graphicsDeviceManager.GraphicsDevice.DisplayMode.Width, _graphicsDeviceManager.GraphicsDevice.DisplayMode.Height);
            Point resultScale = new Point(textureToSize.Width, textureToSize.Height);

            if (resultScale.X <= availableSize.X && resultScale.Y <= availableSize.Y)
            {
                SetBackBufferToPointSize(resultScale);
                return;
            }

            // Fits the height to the display and derives the width from the image aspect ratio,
            // or fits the width when that is wider than the display, e.g. 4000 by 2000 on 1920 by
            // 1080 gives 1920 by 960.
            availableSize.X = Math.Min(availableSize.X, availableSize.Y * resultScale.X / resultScale.Y);
            // Integer division truncates, so the derived side can come out one pixel short.
            availableSize.Y = availableSize.X * resultScale.Y / resultScale.X;
            resultScale = availableSize;
            SetBackBufferToPointSize(resultScale);
        }

        /// <summary>
        /// ApplyChanges makes the new preferred size take effect on the graphics device.
        /// </summary>
        public void SetBackBufferToPointSize(Point newBackBufferSize)
        {
            _graphicsDeviceManager.PreferredBackBufferWidth = newBackBufferSize.X;
            _graphicsDeviceManager.PreferredBackBufferHeight = newBackBufferSize.Y;
            _graphicsDeviceManager.ApplyChanges();
        }

        /// <summary>
        /// Reports the preferred size, as last set through SetBackBufferToPointSize or a caller.
        /// </summary>
        public Point GetBackBufferSize()
        {
            return new Point(_graphicsDeviceManager.PreferredBackBufferWidth, _graphicsDeviceManager.PreferredBackBufferHeight);
        }
    }
}
