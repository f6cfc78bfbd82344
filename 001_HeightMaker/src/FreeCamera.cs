/*
 * Keeps a camera's position, Euler rotation and look-at target, and turns them into view and
 * projection matrices for rendering. The constructor builds a free-camera view and an orthographic
 * projection straight away. After that, the degree-based and component properties only write
 * fields, so Update must run after any change to rebuild the rotation and view matrices.
 * SwitchProjectionType replaces the projection on its own, independently of Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HeightMaker
{
    class FreeCamera
    {
        public Vector3 cameraPosition;
        public Vector3 defaultCameraPosition;
        public Vector3 defaultCameraRotation;

        /// <summary>
        /// When disable, it will use ViewFrustum camera system
        /// </summary>
        bool isArcBallCamera;
        /// <summary>
        /// Use when IsArcBallCamera = true
        /// </summary>
        float cameraRadius;
        public Vector3 cameraLookAt;

        public float aspectRatio = 1.0f;

        public Matrix projectionMatrix = Matrix.Identity;

        /// <summary>
        /// Pitch Yaw Roll
        /// </summary>
        public Vector3 cameraRotation = Vector3.Zero;
        /// <summary>
        /// Rebuilt from cameraRotation (radians) as a rotation about X, then Y, then Z; the same
        /// order is used in the constructor and in Update.
        /// </summary>
        public Matrix cameraRotationMatrix = Matrix.Identity;
        public Matrix viewMatrix = Matrix.Identity;


        #region EditRegion

        #region Position
       
        public float CameraPositionX
        {
            get { return cameraPosition.X; }
            set { cameraPosition.X = value; }
        }

        public float CameraPositionY
        {
            get { return cameraPosition.Y; }
            set { cameraPosition.Y = value; }
        }

        public float CameraPositionZ
        {
            get { return cameraPosition.Z; }
            set { cameraPosition.Z = value; }
        }
        #endregion

        #region Rotation

       
        /// <summary>
        /// Exposes the stored radian angle in degrees; setting 90 stores about 1.5708 radians,
        /// which takes effect only at the next Update.
        /// </summary>
        public float CameraRotationX
        {
            get { return MathHelper.ToDegrees( cameraRotation.X); }
            set { cameraRotation.X = MathHelper.ToRadians(value); }
        }


        public float CameraRotationY
        {
            get { return MathHelper.ToDegrees(cameraRotation.Y); }
            set { cameraRotation.Y = MathHelper.ToRadians(value); }
        }


        public float CameraRotationZ
        {
            get { return MathHelper.ToDegrees(cameraRotation.Z); }
            set { cameraRotation.Z = MathHelper.ToRadians(value); }
        }

        #endregion


        #endregion

        #region Functions

        /// <summary>
        /// Switch between an orthographic and a perspective projection
        /// </summary>
        public void SwitchProjectionType(GraphicsDeviceManager graphics, bool toOrtographic)
        {
            if (toOrtographic == true)
            {
                // Integer halves of the viewport give one world unit per pixel centred on the
                // origin; an 800 by 600 viewport yields -400..400 by -300..300, and an odd width
                // of 801 still spans only -400..400.
                projectionMatrix = Matrix.CreateOrthographicOffCenter(-graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Width / 2, -graphics.GraphicsDevice.Viewport.Height / 2, graphics.GraphicsDevice.Viewport.Height / 2, 0, 100000f);
            }
            else
            {
                // 45 degree vertical field of view using the viewport's aspect ratio; the near
                // plane of 50 clips anything closer than 50 units to the eye.
                projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), graphics.GraphicsDevice.Viewport.AspectRatio, 50.0f, 100000.0f);
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Create the free camera without the arcball
        /// </summary>
        public FreeCamera(GraphicsDeviceManager graphics, Vector3 cameraPosition, Vector3 defaultCameraPosition, Vector3 cameraRotation, Vector3 defaultCameraRotation, Vector3 cameraLookAt, float cameraLookAtRadius)
        {
            // isArcBallCamera is not set here, so it stays false and the first view built below is
            // the free-camera one.
            this.cameraPosition = cameraPosition;
            this.defaultCameraPosition = defaultCameraPosition;
            this.cameraRotation = cameraRotation;
            this. defaultCameraRotation = defaultCameraRotation;
            this.cameraRadius = cameraLookAtRadius;
            this.cameraLookAt = cameraLookAt;

            cameraRotationMatrix = Matrix.CreateRotationX(cameraRotation.X) * Matrix.CreateRotationY(cameraRotation.Y) * Matrix.CreateRotationZ(cameraRotation.Z);
            // The target is one unit along the rotated forward axis; with zero rotation Forward is
            // (0,0,-1), so the camera looks down negative Z.
            Vector3 cameraFrontVector = cameraPosition + cameraRotationMatrix.Forward;

            viewMatrix = Matrix.CreateLookAt(cameraPosition, cameraFrontVector, cameraRotationMatrix.Up);

            // The far plane here is 1000000, ten times the one SwitchProjectionType uses for
            // either projection.
            projectionMatrix = Matrix.CreateOrthographicOffCenter(-graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Width / 2, -graphics.GraphicsDevice.Viewport.Height / 2, graphics.GraphicsDevice.Viewport.Height / 2, 0, 1000000f);

        }

        public void Update()
        {
            cameraRotationMatrix = Matrix.CreateRotationX(cameraRotation.X) * Matrix.CreateRotationY(cameraRotation.Y) * Matrix.CreateRotationZ(cameraRotation.Z);
            if (IsArcBallCamera)
            {
                // The eye sits on the rotation's backward axis scaled by cameraRadius, measured
                // from the world origin, and cameraPosition is left unchanged; zero rotation with
                // radius 100 puts the eye at (0,0,100) looking at cameraLookAt.
                Vector3 cameraFrontVector = cameraRotationMatrix.Backward * cameraRadius;
                viewMatrix = Matrix.CreateLookAt(cameraFrontVector, cameraLookAt, cameraRotationMatrix.Up);
            }
            else
            {
                Vector3 cameraFrontVector = cameraPosition + cameraRotationMatrix.Forward;
                viewMatrix = Matrix.CreateLookAt(cameraPosition, cameraFrontVector, cameraRotationMatrix.Up);
            }
        }
        #endregion

        #region ArcBallCamera

        /// <summary>
        /// Read only by Update, so toggling it changes viewMatrix at the next Update call.
        /// </summary>
        public bool IsArcBallCamera
        {
            get
            {
                return isArcBallCamera;
            }
            set
            {
                isArcBallCamera = value;
            }
        }

        public float CameraRadius
        {
            get
            {
                return cameraRadius;
            }
            set
            {
                cameraRadius = value;
            }
        }


        /// <summary>
        /// Only the arcball branch of Update reads cameraLookAt, as the point the view aims at.
        /// </summary>
        public float CameraLookAtX
        {
            get { return cameraLookAt.X; }
            set { cameraLookAt.X = value; }
        }

        public float CameraLookAtY
        {
            get { return cameraLookAt.Y; }
            set { cameraLookAt.Y = value; }
        }

        public float CameraLookAtZ
        {
            get { return cameraLookAt.Z; }
            set { cameraLookAt.Z = value; }
        }
        #endregion
    }
}
