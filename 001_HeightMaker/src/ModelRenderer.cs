namespace HeightMaker
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Singleton that owns the effect, camera, render targets and content builder used to draw the
    /// current model. InitializeXNARelation must run before any other member, since they all read
    /// the graphics device manager it stores.
    /// </summary>
    internal class ModelRenderer
    {
        public Texture2D ScreenRenderTexture;

        // Initialize all other needed variables
        private BasicEffect basicEffect;
        private static ModelRenderer instance = new ModelRenderer();

        // Necessary references that will be set in InitializeXNARelation
        private FreeCamera _camera;        
        private Color _backgroundColor = Color.CornflowerBlue;
        private ContentManager _contentManager;
        private GraphicsDeviceManager _graphicsDeviceManager;
        private SpriteBatch _spriteBatch;

        private RenderTarget2D _primaryRenderTarget;
        private RenderTarget2D _secondaryRenderTarget;

        // And current rendertarget we render at 
        private Point _currentRenderTargetSize;
        private RT currentRT;

        public ContentBuilder contentBuilder;
        public ContentManager contentManagernew;

        public ModelWrapper CurrentModel 
        { get; set; }
        
        public FreeCamera Camera
        {
            get { return _camera; }
            set { _camera = value; }
        }

        // The device manager given to InitializeXNARelation, for callers that switch the camera's
        // projection.
        public GraphicsDeviceManager GraphicsDeviceManager
        {
            get { return _graphicsDeviceManager; }
        }

        public static ModelRenderer Instance
        {
            get
            {
                return ModelRenderer.instance;
            }
        }

        private ModelRenderer()
        {
            // Does nothing yet!!
        }

        /// <summary>
        /// Call once after the graphics device exists. Render targets are sized from the preferred
        /// back buffer at this point, so later back buffer changes need an explicit
        /// InitializeRenderTargets call.
        /// </summary>
        public void InitializeXNARelation(ContentManager contentManager, GraphicsDeviceManager graphicsDeviceManager, SpriteBatch spriteBatch)
        {
            // Creates the references that are needed to reference in later functions
            _contentManager = contentManager;
            _graphicsDeviceManager = graphicsDeviceManager;
            _spriteBatch = spriteBatch;

            this.basicEffect = new BasicEffect(_graphicsDeviceManager.GraphicsDevice);

            basicEffect.VertexColorEnabled = true;
            basicEffect.PreferPerPixelLighting = true;

            InitializeRenderTargets(new Point(_graphicsDeviceManager.PreferredBackBufferWidth, _graphicsDeviceManager.PreferredBackBufferHeight));

            // The camera starts 1000 units above the origin looking straight down, matching the
            // top-down fit in FitModelFromAbove.
            Camera = new FreeCamera(_graphicsDeviceManager, new Vector3(0, 1000, 0), new Vector3(0, 0, 100), new Vector3(MathHelper.ToRadians(-90), 0, 0), new Vector3(MathHelper.ToRadians(-90), 0, 0), Vector3.Zero, 250);
            
            contentBuilder = new ContentBuilder();
            // A second content manager rooted at the builder's output directory, so models built
            // at run time can be unloaded without touching the main Content.
            contentManagernew = new ContentManager(contentManager.ServiceProvider, contentBuilder.OutputDirectory);
        }        

        /// <summary>
        /// Copies the model's current world matrix and the camera matrices into the effect each
        /// frame. Nothing changes when no model is loaded.
        /// </summary>
        public void Update()
        {
            if (CurrentModel != null)
            {
                basicEffect.World = CurrentModel.worldMatrix;
                basicEffect.View = Camera.viewMatrix;
                basicEffect.Projection = Camera.projectionMatrix;
            }            
        }

        /// <summary>
        /// Draws nothing and does not clear when no model is loaded.
        /// </summary>
        public void Draw()
        {
            if (CurrentModel != null)
            {
                this._graphicsDeviceManager.GraphicsDevice.Clear(this._backgroundColor);

                // Might be a future proofing thing, but anyway, this works for 1 effect. If more than one, then will change
                basicEffect.CurrentTechnique.Passes[0].Apply();
                
                // The primitive count is the triangle count, since vertexPositionColors holds
                // three entries per triangle.
                _graphicsDeviceManager.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, CurrentModel.vertexPositionColors, 0, CurrentModel.indices.Count);
            }
        }        

        // Initialise a point, determining the size to render at     
        public void InitializeRenderTargets(Point size)
        {
            // If no need for resize, then return
            if (this._currentRenderTargetSize.X == size.X && this._currentRenderTargetSize.Y == size.Y)
            {
                return;
            }

            this._currentRenderTargetSize = new Point(size.X, size.Y);
            // The targets of the old size are released before they are replaced.
            this._primaryRenderTarget?.Dispose();
            this._secondaryRenderTarget?.Dispose();
            this._primaryRenderTarget = new RenderTarget2D(this._graphicsDeviceManager.GraphicsDevice, this._currentRenderTargetSize.X, this._currentRenderTargetSize.Y, false, this._graphicsDeviceManager.GraphicsDevice.DisplayMode.Format, DepthFormat.Depth24Stencil8);
            this._secondaryRenderTarget = new RenderTarget2D(this._graphicsDeviceManager.GraphicsDevice, this._currentRenderTargetSize.X, this._currentRenderTargetSize.Y, false, this._graphicsDeviceManager.GraphicsDevice.DisplayMode.Format, DepthFormat.Depth24Stencil8);
        }

        // Render models into a use able texture
        public Texture2D RenderModel(ModelWrapper model, Texture2D srcTexture)
        {
            this.basicEffect.World = model.worldMatrix;
            this.basicEffect.View = Camera.viewMatrix;
            this.basicEffect.Projection = Camera.projectionMatrix;

            if (srcTexture == this._primaryRenderTarget)
            {
                // Primary rt is in use, use the secondary rt
                this._graphicsDeviceManager.GraphicsDevice.SetRenderTarget(_secondaryRenderTarget);
                currentRT = RT.sec;
            }
            else
            {
                // Else, is it in use or whatever, use primaryRenderTarget anyway
                this._graphicsDeviceManager.GraphicsDevice.SetRenderTarget(_primaryRenderTarget);
                currentRT = RT.prim;
            }

            this._graphicsDeviceManager.GraphicsDevice.Clear(Color.Transparent);

            this.basicEffect.CurrentTechnique.Passes[0].Apply();

            _graphicsDeviceManager.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, model.vertexPositionColors, 0, model.indices.Count);

            // Restores the back buffer before the target is returned as a texture. A render target
            // cannot be sampled while it is still bound.
            this._graphicsDeviceManager.GraphicsDevice.SetRenderTarget(null);

            switch (currentRT)
            {
                case RT.prim:
                    return _primaryRenderTarget;

                case RT.sec:
                    return _secondaryRenderTarget;

                default:
                    // Unreachable while both branches above set currentRT.
                    throw new InvalidDataException("Incorrect current rendertarget selection");
            }
        }

        // Will scale the backbuffer proportionally smaller if necessary, to be able to show the whole texture to the user.
        // The texture size is halved until it fits the display.
        public void SetBackBufferToFitScaledTexture(Texture2D textureToSize)
        {
            // Get the display size of the screen
            Point displaySize = new Point(_graphicsDeviceManager.GraphicsDevice.DisplayMode.Width, _graphicsDeviceManager.GraphicsDevice.DisplayMode.Height);
            Point texSize = new Point(textureToSize.Width, textureToSize.Height);

            // If texture fits, then it's fine
            if (texSize.X <= displaySize.X && texSize.Y <= displaySize.Y)
            {
                SetBackBufferToPointSize(texSize);
                return;
            }

            // Else proportionally shrink the textures resolution until it fits the backbuffer
            while (texSize.Y > displaySize.Y || texSize.X > displaySize.X)
            {
                texSize.Y = texSize.Y / 2;
                texSize.X = texSize.X / 2;
            }

            SetBackBufferToPointSize(texSize);
        }       

        /// <summary>
        /// Sizes the back buffer to the display height while keeping the texture's aspect ratio,
        /// or to the display width when the texture is wider. For example, 4000x2000 on 1920x1080
        /// gives X = min(1920, 1080*4000/2000) = 1920, and then Y = 1920*2000/4000 = 960.
        /// </summary>
        public void SetBackBufferToFitScaledTextureFully(Texture2D textureToSize)
        {
            // Get the display size of the screen
            Point displaySize = new Point(_graphicsDeviceManager.GraphicsDevice.DisplayMode.Width, _graphicsDeviceManager.GraphicsDevice.DisplayMode.Height);
            Point texSize = new Point(textureToSize.Width, textureToSize.Height);

            // If texture fits, then it's fine
            if (texSize.X <= displaySize.X && texSize.Y <= displaySize.Y)
            {
                SetBackBufferToPointSize(texSize);
                return;
            }

            displaySize.X = Math.Min(displaySize.X, displaySize.Y * texSize.X / texSize.Y);
            displaySize.Y = displaySize.X * texSize.Y / texSize.X;

            texSize = displaySize;

            SetBackBufferToPointSize(texSize);
        }

        // Simple function to set backbuffer to a point    
        public void SetBackBufferToPointSize(Point newBackBufferSize)
        {
            this._graphicsDeviceManager.PreferredBackBufferWidth = newBackBufferSize.X;
            this._graphicsDeviceManager.PreferredBackBufferHeight = newBackBufferSize.Y;
            this._graphicsDeviceManager.ApplyChanges();
        }

        // Simple function to get backbuffer to a point
        public Point GetBackBufferSize()
        {
            return new Point(this._graphicsDeviceManager.PreferredBackBufferWidth, _graphicsDeviceManager.PreferredBackBufferHeight);
        }

        // Just a wrapper for loading a temporary model for use by the software
        public Model LoadModel(string fileName)
        {
            Model model = null;

            // Unload any existing refs
            contentManagernew.Unload();
            // Tell the ContentBuilder what to build
            contentBuilder.Clear();
            contentBuilder.Add(fileName, "Model", null, "ModelProcessor");

            // Build this new model data
            string buildError = contentBuilder.Build();

            if (string.IsNullOrEmpty(buildError))
            {
                // If the build succeeded, use the ContentManager to  
                // load the temporary .xnb file that we just built.   
                model = contentManagernew.Load<Model>("Model");
            }
            else
            {
                MessageBox.Show(buildError, "Error");
                return null;
            }

            return model;
        }

        // Position and scale a model to be sized in the simplest approach from above
        public void FitModelFromAbove()
        {
            Vector3 ExtremeMax = CurrentModel.ExtremeMax;
            Vector3 ExtremeMin = CurrentModel.ExtremeMin;

            // Get extreme sizes
            Vector3 extremes = ExtremeMax - ExtremeMin;
            float maxExtremeSize = extremes.X > extremes.Y ? (extremes.X > extremes.Z ? extremes.X : extremes.Z) : (extremes.Y > extremes.Z ? extremes.Y : extremes.Z);

            // Get the viewport size
            Vector2 screenSize = new Vector2(_graphicsDeviceManager.PreferredBackBufferWidth, _graphicsDeviceManager.PreferredBackBufferHeight);
            float minScreenSize = screenSize.X < screenSize.Y ? screenSize.X : screenSize.Y;

            // Amount of empty vertical space in front of our camera, enough to view the whole model at once
            float extraSpaceVertical = 20;

            // Amount of empty space around the scaled model, as a fraction of the screen size
            float extraSpace = 0.01f;
            float scaleWithExtraSpace = minScreenSize / maxExtremeSize;
            scaleWithExtraSpace = scaleWithExtraSpace * (1 - extraSpace);

            CurrentModel.scale = new Vector3(scaleWithExtraSpace);
            Camera.cameraRotation = new Vector3(MathHelper.ToRadians(-90), 0, 0);
            // Places the camera 20 units above the scaled top of the model, so the whole model
            // lies in front of it.
            Camera.cameraPosition = new Vector3(0, ExtremeMax.Y * scaleWithExtraSpace + extraSpaceVertical, 0);
            Camera.IsArcBallCamera = false;
            


            /// These are the last functions and variables fitting a model size to be fully visible on screen
            float positionX = -(ExtremeMin.X + ExtremeMax.X) / 2 * scaleWithExtraSpace;
            float positionZ = -(ExtremeMin.Z + ExtremeMax.Z) / 2 * scaleWithExtraSpace;
            CurrentModel.position = new Vector3(positionX, 0, positionZ);
            
            
            
            // doesn't really matter here, since we don't want to change it
            CurrentModel.rotation = Vector3.Zero;            
        }

        // Back up function in case the model from above turns out to be bad in specific angles
        public void FitModelFrontOldWorking()
        {
            // Get the ray from camera            
            Vector3 ray = this.Camera.cameraRotationMatrix.Forward;
            Vector3 origin = Camera.cameraPosition;

            // Deduce the plane the ray is located on
            Vector4 plane = new Vector4(ray, -ray.X * origin.X - ray.Y * origin.Y - ray.Z * origin.Z);


            // Get extreme positions
            Vector3 maxVector = Vector3.Zero;
            float dist;
            float maxDist = 0;
            Vector3 tmpVector;
            // for every vector in our vertice list
            foreach (Vector3 vertice in CurrentModel.vertices)
            {
                tmpVector = (Matrix.CreateTranslation(vertice) * CurrentModel.worldMatrix).Translation;

                // get distance between our vertice and the plane
                // quote: dot(Plane4f p, Point3f q) { return p.d + p.a * q.x + p.b * q.y + p.c * q.z;}
                dist = tmpVector.X * ray.X + tmpVector.Y * ray.Y + tmpVector.Z * ray.Z + plane.W;

                // check if current vector is farther from the ray, then other vectors
                if (dist < maxDist)
                {
                    maxDist = dist;
                    tmpVector = tmpVector - origin;
                    if (tmpVector.Length() > maxVector.Length())
                    {
                        maxVector = tmpVector;
                    }
                }
            }

            // Move the camera by the farthest distance found
            this.Camera.cameraPosition += maxDist * Camera.cameraRotationMatrix.Forward;
            Camera.IsArcBallCamera = false;
        }

        // Move the camera along its forward direction, so that the model fits in front of it
        public void FitModelFront()
        {
            // Get the ray from camera            
            Vector3 ray = Camera.cameraRotationMatrix.Forward;
            Vector3 origin = Camera.cameraPosition;

            // Deduce the plane the ray is located on
            Vector4 plane = new Vector4(ray, -ray.X * origin.X - ray.Y * origin.Y - ray.Z * origin.Z);
            // The diagonal of the world matrix equals the scale only while the rotation is zero.
            Vector3 worldScale = new Vector3(CurrentModel.worldMatrix.M11, CurrentModel.worldMatrix.M22, CurrentModel.worldMatrix.M33);

            Vector3 extremeMax = CurrentModel.ExtremeMax;
            Vector3 extremeMin = CurrentModel.ExtremeMin;
            Vector3 extremes = extremeMax - extremeMin;
            extremes *= worldScale;
            float maxExtremeSize = extremes.X > extremes.Y ? (extremes.X > extremes.Z ? extremes.X : extremes.Z) : (extremes.Y > extremes.Z ? extremes.Y : extremes.Z);


            float dist;

            Vector3 tmpVector = (Matrix.CreateTranslation(CurrentModel.vertices[0]) * CurrentModel.worldMatrix).Translation;
            dist = tmpVector.X * ray.X + tmpVector.Y * ray.Y + tmpVector.Z * ray.Z + plane.W;

            if (dist < 0)
            {
                Camera.cameraPosition += (dist - maxExtremeSize) * Camera.cameraRotationMatrix.Forward;
            }
            else if (dist < maxExtremeSize)
            {
                Camera.cameraPosition += (-maxExtremeSize) * Camera.cameraRotationMatrix.Forward;
            }
            else
            {
                Camera.cameraPosition += (dist - maxExtremeSize) * Camera.cameraRotationMatrix.Forward;
            }
            
            
            Camera.IsArcBallCamera = false;
        }

        // Fit model to render centered at any angle, so that it fits within the scene
        public void FitModelAnyAngle()
        {
            // Get the rotation of the camera and its inverse
            Matrix cameraRot = Camera.cameraRotationMatrix;
            Matrix cameraInvRot = Matrix.Invert(cameraRot);
            
            // Get the viewport size
            Vector2 screenSize = new Vector2(_graphicsDeviceManager.PreferredBackBufferWidth, _graphicsDeviceManager.PreferredBackBufferHeight);
            float minScreenSize = screenSize.X < screenSize.Y ? screenSize.X : screenSize.Y;

            // Amount of empty space around the scaled model, as a fraction of the screen size
            float extraSpace = 0.01f;

            // Find the extremes of the vertices as seen from the camera
            Vector3 extremeMin = (Matrix.CreateTranslation(CurrentModel.vertices[0]) * cameraInvRot).Translation;
            Vector3 extremeMax = (Matrix.CreateTranslation(CurrentModel.vertices[0]) * cameraInvRot).Translation;
            Vector3 rotatedVertex;

            foreach (Vector3 vertex in CurrentModel.vertices)
            {
                rotatedVertex = (Matrix.CreateTranslation(vertex) * cameraInvRot).Translation;

                if (rotatedVertex.X < extremeMin.X)
                {
                    extremeMin.X = rotatedVertex.X;
                }
                if (rotatedVertex.Y < extremeMin.Y)
                {
                    extremeMin.Y = rotatedVertex.Y;
                }
                if (rotatedVertex.Z < extremeMin.Z)
                {
                    extremeMin.Z = rotatedVertex.Z;
                }
                if (rotatedVertex.X > extremeMax.X)
                {
                    extremeMax.X = rotatedVertex.X;
                }
                if (rotatedVertex.Y > extremeMax.Y)
                {
                    extremeMax.Y = rotatedVertex.Y;
                }
                if (rotatedVertex.Z > extremeMax.Z)
                {
                    extremeMax.Z = rotatedVertex.Z;
                }
            }

            // Get extreme sizes
            Vector3 extremes = extremeMax - extremeMin;
            float maxExtremeSize = extremes.X > extremes.Y ? (extremes.X > extremes.Z ? extremes.X : extremes.Z) : (extremes.Y > extremes.Z ? extremes.Y : extremes.Z);

            float fitScale = minScreenSize / maxExtremeSize * (1 - extraSpace);

            CurrentModel.scale = new Vector3(fitScale);
            
            // Places the camera on its own Z axis at the model's scaled near bound, rotated back
            // into world space.
            Camera.cameraPosition = (Matrix.CreateTranslation(new Vector3(0, 0, extremeMax.Z * fitScale)) * cameraRot).Translation;
            Camera.IsArcBallCamera = false;



            /// These are the last functions and variables fitting a model size to be fully visible on screen
            float positionX = -(extremeMin.X + extremeMax.X) / 2 * fitScale;
            float positionY = -(extremeMin.Y + extremeMax.Y) / 2 * fitScale;
            CurrentModel.position = (Matrix.CreateTranslation(new Vector3(positionX, positionY, 0)) * cameraRot).Translation;
        }

        // Fit the model to any rotated angle
        public void FitModelAnyAngleOldWorking()
        {
            // Get the ray from camera            
            Matrix cameraRot = Camera.cameraRotationMatrix;
            Matrix cameraInvRot = Matrix.Invert(cameraRot);


            // Get the viewport size
            Vector2 screenSize = new Vector2(_graphicsDeviceManager.PreferredBackBufferWidth, _graphicsDeviceManager.PreferredBackBufferHeight);
            float minScreenSize = screenSize.X < screenSize.Y ? screenSize.X : screenSize.Y;

            // Amount of empty space around the scaled model, as a fraction of the screen size
            float extraSpace = 0.01f;

             
             
            Vector3 extremeMin = CurrentModel.ExtremeMin;
            Vector3 extremeMax = CurrentModel.ExtremeMax;

            // Update vertices, because we need calculations in the world coordinate space
            Vector3 worldScale = new Vector3(CurrentModel.worldMatrix.M11, CurrentModel.worldMatrix.M22, CurrentModel.worldMatrix.M33);
            extremeMin *= worldScale;
            extremeMax *= worldScale;

            float swap;
            if (extremeMin.X > extremeMax.X)
            {
                swap = extremeMin.X;
                extremeMin.X = extremeMax.X;
                extremeMax.X = swap;
            }
            
            if (extremeMin.Y > extremeMax.Y)
            {
                swap = extremeMin.Y;
                extremeMin.Y = extremeMax.Y;
                extremeMax.Y = swap;
            }

            if (extremeMin.Z > extremeMax.Z)
            {
                swap = extremeMin.Z;
                extremeMin.Z = extremeMax.Z;
                extremeMax.Z = swap;
            }
            

            // Get extreme sizes
            Vector3 extremes = extremeMax - extremeMin;
            float maxExtremeSize = extremes.X > extremes.Y ? (extremes.X > extremes.Z ? extremes.X : extremes.Z) : (extremes.Y > extremes.Z ? extremes.Y : extremes.Z);

            float scaleWithExtraSpace = minScreenSize / maxExtremeSize;
            scaleWithExtraSpace = scaleWithExtraSpace * (1 - extraSpace);

            CurrentModel.scale = new Vector3(scaleWithExtraSpace);
            
            Camera.cameraPosition = (Matrix.CreateTranslation(new Vector3(0, 0, maxExtremeSize * scaleWithExtraSpace)) * cameraRot).Translation;
            Camera.IsArcBallCamera = false;



            /// These are the last functions and variables fitting a model size to be fully visible on screen
            float positionX = -(extremeMin.X + extremeMax.X) / 2 * scaleWithExtraSpace;
            float positionY = -(extremeMin.Y + extremeMax.Y) / 2 * scaleWithExtraSpace;
            CurrentModel.position = (Matrix.CreateTranslation(new Vector3(positionX, positionY, 0)) * cameraRot).Translation;
            
        }
                
        // Calculate yworld pos as seen from angle of camera, color
        public void ChangeHeightColoringToCameraAngle()
        {
            // Focus to the modified camera rotation
            Matrix cameraRot = Camera.cameraRotationMatrix;
            Matrix cameraInvRot = Matrix.Invert(cameraRot);

            
            Vector3 minDepthVect = (Matrix.CreateTranslation(CurrentModel.vertices[0]) * CurrentModel.worldMatrix * cameraInvRot).Translation;
            Vector3 maxDepthVect = (Matrix.CreateTranslation(CurrentModel.vertices[0]) * CurrentModel.worldMatrix * cameraInvRot).Translation;
            Vector3 tmpVertVect;
            
            // Get rotations relative to the camera
            foreach (Vector3 concreteVert in CurrentModel.vertices)
            {
                tmpVertVect = (Matrix.CreateTranslation(concreteVert) * CurrentModel.worldMatrix * cameraInvRot).Translation;


                if (tmpVertVect.Z < minDepthVect.Z)
                {
                    minDepthVect.Z = tmpVertVect.Z;
                }
                if (tmpVertVect.Z > maxDepthVect.Z)
                {
                    maxDepthVect.Z = tmpVertVect.Z;
                }
            }


            // Generate a grey color for every vertex, by its depth as seen from the camera
            CurrentModel.colors = new System.Collections.Generic.List<Color>();            
            float depth = maxDepthVect.Z - minDepthVect.Z;
            // A model flat to the camera has no range to divide by; all its vertices take the
            // lowest colour.
            if (depth == 0)
                depth = 1;
            float z;
            Vector3 cVector;
            for (int i = 0; i < CurrentModel.vertices.Count; i++)
            {
                cVector = (Matrix.CreateTranslation(CurrentModel.vertices[i]) * CurrentModel.worldMatrix * cameraInvRot).Translation;
                z = (cVector.Z - minDepthVect.Z) / depth;
                cVector = new Vector3(z);
                CurrentModel.colors.Add(new Color(cVector));
            }

            // generate vertex position colors again
            CurrentModel.SetUpVertexPositionColors();
        }
        
        // Calculate y world pos, color
        public void ChangeHeightColoringToYup()
        {
            /// Color height based on Y pos
            CurrentModel.SetUpDepthColorsYposWhite(CurrentModel.vertices, out CurrentModel.colors);

            // generate vertex position colors again
            CurrentModel.SetUpVertexPositionColors();
        }

        
    }

    
}
