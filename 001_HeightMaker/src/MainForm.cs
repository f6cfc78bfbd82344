namespace HeightMaker
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public partial class MainForm : Form
    {
        /// <summary>
        /// True while the form itself writes values into the fields (binding, refreshing after a
        /// fit). The field handlers then skip their write-back, so a value read from the model or
        /// camera is not rounded through the control and stored again.
        /// </summary>
        private bool isRefreshing_DontTrigger = false;

        public MainForm(Game game)
        {
            _game = game;

            InitializeComponent();

            SetUpBindings();

            // Closing this window ends the XNA game loop, so the render window does not outlive
            // the controls.
            this.FormClosing += new FormClosingEventHandler(CloseXNA);
        }

        /// <summary>
        /// Handles FormClosing and passes it on to the game.
        /// </summary>
        private void CloseXNA(object sender, FormClosingEventArgs e)
        {
            _game.Exit();
        }

        /// <summary>
        /// The camera projection is rebuilt from the device's viewport, so SwitchProjectionType
        /// needs the graphics device manager ModelRenderer was initialised with.
        /// </summary>
        private GraphicsDeviceManager Graphics
        {
            get { return ModelRenderer.Instance.GraphicsDeviceManager; }
        }

        private void SetUpBindings()
        {
            isRefreshing_DontTrigger = true;

            // The camera exists from InitializeXNARelation on and is never replaced, so its fields
            // are bound once. The model fields are bound in BindModelFields when a model loads.
            FreeCamera camera = ModelRenderer.Instance.Camera;
            DataBinder.BindField(CameraPositionXNumericUpDown, "Value", camera, "CameraPositionX");
            DataBinder.BindField(CameraPositionYNumericUpDown, "Value", camera, "CameraPositionY");
            DataBinder.BindField(CameraPositionZNumericUpDown, "Value", camera, "CameraPositionZ");
            DataBinder.BindField(CameraRotationXNumericUpDown, "Value", camera, "CameraRotationX");
            DataBinder.BindField(CameraRotationYNumericUpDown, "Value", camera, "CameraRotationY");
            DataBinder.BindField(CameraRotationZNumericUpDown, "Value", camera, "CameraRotationZ");
            DataBinder.BindField(IsArcBallCameraCheckBox, "Checked", camera, "IsArcBallCamera");
            DataBinder.BindField(CameraRadiusNumericUpDown, "Value", camera, "CameraRadius");
            DataBinder.BindField(CameraLookAtXNumericUpDown, "Value", camera, "CameraLookAtX");
            DataBinder.BindField(CameraLookAtYNumericUpDown, "Value", camera, "CameraLookAtY");
            DataBinder.BindField(CameraLookAtZNumericUpDown, "Value", camera, "CameraLookAtZ");

            ShowOutputSize();

            isRefreshing_DontTrigger = false;
        }

        /// <summary>
        /// Binds the model fields to a newly loaded model. BindField drops the binding to the
        /// previous model first.
        /// </summary>
        private void BindModelFields(ModelWrapper model)
        {
            isRefreshing_DontTrigger = true;

            DataBinder.BindField(PositionXNumericUpDown, "Value", model, "PositionX");
            DataBinder.BindField(PositionYNumericUpDown, "Value", model, "PositionY");
            DataBinder.BindField(PositionZNumericUpDown, "Value", model, "PositionZ");
            DataBinder.BindField(ScaleXNumericUpDown, "Value", model, "ScaleX");
            DataBinder.BindField(ScaleYNumericUpDown, "Value", model, "ScaleY");
            DataBinder.BindField(ScaleZNumericUpDown, "Value", model, "ScaleZ");
            DataBinder.BindField(RotationXNumericUpDown, "Value", model, "RotationX");
            DataBinder.BindField(RotationYNumericUpDown, "Value", model, "RotationY");
            DataBinder.BindField(RotationZNumericUpDown, "Value", model, "RotationZ");

            isRefreshing_DontTrigger = false;
        }

        /// <summary>
        /// The model and camera have no change notification, so after a fit changes them the
        /// fields are told to read their values again.
        /// </summary>
        private void RefreshFields()
        {
            isRefreshing_DontTrigger = true;

            foreach (GroupBox groupBox in new[] { ModelGroupBox, CameraGroupBox })
            {
                foreach (Control control in groupBox.Controls)
                {
                    foreach (Binding binding in control.DataBindings)
                        binding.ReadValue();
                }
            }

            isRefreshing_DontTrigger = false;
        }

        private void ShowOutputSize()
        {
            Point size = ModelRenderer.Instance.GetBackBufferSize();
            OutputWidthNumericUpDown.Value = size.X;
            OutputHeightNumericUpDown.Value = size.Y;
        }

        /// <summary>
        /// The designer hooks the field handlers before the binding hooks the same change event,
        /// so the binding may write the edit only after the handler. Writing it here first lets
        /// the Update calls see the new value.
        /// </summary>
        private static void WriteBoundValue(object sender)
        {
            foreach (Binding binding in ((Control)sender).DataBindings)
                binding.WriteValue();
        }

        /// <summary>
        /// The axis helper shows the camera's rotation, so it is rendered again after every edit.
        /// </summary>
        private static void RenderAxisHelper()
        {
            AxisHelper.Instance.RenderModel(ModelRenderer.Instance.Camera.cameraRotationMatrix);
        }

        private void ApplyProjection()
        {
            ModelRenderer.Instance.Camera.SwitchProjectionType(Graphics, OrthographicRadioButton.Checked);
        }

        private void LoadModelButton_Click(object sender, EventArgs e)
        {
            // No filter is set. Whether the file can be built is left to the content builder,
            // which shows its errors.
            OpenFileDialog ofd = new OpenFileDialog();

            DialogResult result = ofd.ShowDialog();

            if (result == DialogResult.OK)
            {
                LoadModelFile(ofd.FileName);
            }
        }

        /// <summary>
        /// Builds and loads the model file. A file that does not build leaves the current model
        /// in place; LoadModel has already shown the errors.
        /// </summary>
        internal void LoadModelFile(string fileName)
        {
            Model model = ModelRenderer.Instance.LoadModel(fileName);

            if (model == null)
                return;

            ModelRenderer.Instance.CurrentModel = new ModelWrapper(Path.GetFileNameWithoutExtension(fileName), model, Vector3.Zero, Vector3.Zero, Vector3.One);
            ModelRenderer.Instance.FitModelFromAbove();

            BindModelFields(ModelRenderer.Instance.CurrentModel);
            UpdateAfterFit();
        }

        private void ModelField_ValueChanged(object sender, EventArgs e)
        {
            // Without a model the fields are unbound and the edit has nowhere to go.
            if (isRefreshing_DontTrigger || ModelRenderer.Instance.CurrentModel == null)
                return;

            WriteBoundValue(sender);
            ModelRenderer.Instance.CurrentModel.Update();
            RenderAxisHelper();
        }

        private void CameraField_ValueChanged(object sender, EventArgs e)
        {
            if (isRefreshing_DontTrigger)
                return;

            WriteBoundValue(sender);
            ModelRenderer.Instance.Camera.Update();
            RenderAxisHelper();
        }

        private void CameraField_CheckedChanged(object sender, EventArgs e)
        {
            CameraField_ValueChanged(sender, e);
        }

        private void ProjectionRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the button being unchecked and the one being checked.
            // Only the newly checked one switches, so each change switches once.
            if (((RadioButton)sender).Checked)
                ApplyProjection();
        }

        private void FitFromAboveButton_Click(object sender, EventArgs e)
        {
            FitModel(ModelRenderer.Instance.FitModelFromAbove);
        }

        private void FitFrontButton_Click(object sender, EventArgs e)
        {
            FitModel(ModelRenderer.Instance.FitModelFront);
        }

        private void FitAnyAngleButton_Click(object sender, EventArgs e)
        {
            FitModel(ModelRenderer.Instance.FitModelAnyAngle);
        }

        private void FitModel(Action fit)
        {
            if (ModelRenderer.Instance.CurrentModel != null)
            {
                fit();
                UpdateAfterFit();
            }
            else
            {
                MessageBox.Show("There is no loaded model!", "Fit model error");
            }
        }

        /// <summary>
        /// The fits only set the model's and camera's vectors; the world and view matrices follow
        /// once Update runs.
        /// </summary>
        private void UpdateAfterFit()
        {
            ModelRenderer.Instance.CurrentModel.Update();
            ModelRenderer.Instance.Camera.Update();
            RenderAxisHelper();
            RefreshFields();
        }

        private void HeightColoringYupButton_Click(object sender, EventArgs e)
        {
            if (ModelRenderer.Instance.CurrentModel != null)
                ModelRenderer.Instance.ChangeHeightColoringToYup();
            else
                MessageBox.Show("There is no loaded model!", "Height coloring error");
        }

        private void HeightColoringCameraAngleButton_Click(object sender, EventArgs e)
        {
            if (ModelRenderer.Instance.CurrentModel != null)
                ModelRenderer.Instance.ChangeHeightColoringToCameraAngle();
            else
                MessageBox.Show("There is no loaded model!", "Height coloring error");
        }

        private void SetOutputSizeButton_Click(object sender, EventArgs e)
        {
            Point size = new Point((int)OutputWidthNumericUpDown.Value, (int)OutputHeightNumericUpDown.Value);

            ModelRenderer.Instance.SetBackBufferToPointSize(size);
            ModelRenderer.Instance.InitializeRenderTargets(size);

            // The projection is sized from the viewport, so it is rebuilt for the new size.
            ApplyProjection();
        }

        private void OutputSizeFromTextureButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            DialogResult result = ofd.ShowDialog();

            if (result == DialogResult.OK)
            {
                LoadOutputSizeTexture(ofd.FileName);
            }
        }

        /// <summary>
        /// Sizes the output from an image file, halved until it fits the display. A file that is
        /// no image leaves the size as it was; LoadTexture has already shown a message.
        /// </summary>
        internal void LoadOutputSizeTexture(string fileName)
        {
            Texture2D texture = RuntimeTextureLoader.LoadTexture(fileName, _game.GraphicsDevice);

            if (!RuntimeTextureLoader.isTextureValid(texture))
                return;

            ModelRenderer.Instance.SetBackBufferToFitScaledTexture(texture);
            ModelRenderer.Instance.InitializeRenderTargets(ModelRenderer.Instance.GetBackBufferSize());
            ApplyProjection();

            ShowOutputSize();
        }

        private void SaveHeightMapButton_Click(object sender, EventArgs e)
        {
            // Rendering needs a loaded model. Without one, only the message below is shown.
            if (ModelRenderer.Instance.CurrentModel != null)
            {
                SaveFileDialog sfd = new SaveFileDialog();

                DialogResult result = sfd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SaveHeightMap(sfd.FileName);
                }
            }
            else
            {
                MessageBox.Show("There is no loaded model!", "Save height map error");
            }
        }

        /// <summary>
        /// Renders the current model into a render target and saves it as PNG. An existing name
        /// gets a number from SaveTextureAtSpecified. Needs a loaded model.
        /// </summary>
        internal void SaveHeightMap(string fileName)
        {
            ModelRenderer.Instance.ScreenRenderTexture = ModelRenderer.Instance.RenderModel(ModelRenderer.Instance.CurrentModel, ModelRenderer.Instance.ScreenRenderTexture);

            RuntimeTextureLoader.SaveTextureAtSpecified(fileName, ModelRenderer.Instance.ScreenRenderTexture);
        }
    }
}
