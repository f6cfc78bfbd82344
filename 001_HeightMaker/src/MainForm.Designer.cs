namespace HeightMaker
{
    using Microsoft.Xna.Framework;
    using System.Windows.Forms;

    public partial class MainForm : Form
    {
        /// <summary>
        /// The game supplies the GraphicsDevice used for loading textures and is told to exit when
        /// this form closes.
        /// </summary>
        private Game _game;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadModelButton = new System.Windows.Forms.Button();
            this.ModelPositionLabel = new System.Windows.Forms.Label();
            this.PositionXNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.PositionYNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.PositionZNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ModelScaleLabel = new System.Windows.Forms.Label();
            this.ScaleXNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ScaleYNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ScaleZNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ModelRotationLabel = new System.Windows.Forms.Label();
            this.RotationXNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.RotationYNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.RotationZNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ModelGroupBox = new System.Windows.Forms.GroupBox();
            this.CameraPositionLabel = new System.Windows.Forms.Label();
            this.CameraPositionXNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.CameraPositionYNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.CameraPositionZNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.CameraRotationLabel = new System.Windows.Forms.Label();
            this.CameraRotationXNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.CameraRotationYNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.CameraRotationZNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.IsArcBallCameraCheckBox = new System.Windows.Forms.CheckBox();
            this.CameraRadiusLabel = new System.Windows.Forms.Label();
            this.CameraRadiusNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.CameraLookAtLabel = new System.Windows.Forms.Label();
            this.CameraLookAtXNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.CameraLookAtYNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.CameraLookAtZNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.OrthographicRadioButton = new System.Windows.Forms.RadioButton();
            this.PerspectiveRadioButton = new System.Windows.Forms.RadioButton();
            this.CameraGroupBox = new System.Windows.Forms.GroupBox();
            this.FitFromAboveButton = new System.Windows.Forms.Button();
            this.FitFrontButton = new System.Windows.Forms.Button();
            this.FitAnyAngleButton = new System.Windows.Forms.Button();
            this.FitGroupBox = new System.Windows.Forms.GroupBox();
            this.HeightColoringYupButton = new System.Windows.Forms.Button();
            this.HeightColoringCameraAngleButton = new System.Windows.Forms.Button();
            this.HeightColoringGroupBox = new System.Windows.Forms.GroupBox();
            this.OutputWidthLabel = new System.Windows.Forms.Label();
            this.OutputWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.OutputHeightLabel = new System.Windows.Forms.Label();
            this.OutputHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.SetOutputSizeButton = new System.Windows.Forms.Button();
            this.OutputSizeFromTextureButton = new System.Windows.Forms.Button();
            this.OutputSizeGroupBox = new System.Windows.Forms.GroupBox();
            this.SaveHeightMapButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PositionXNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionYNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionZNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScaleXNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScaleYNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScaleZNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotationXNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotationYNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotationZNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraPositionXNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraPositionYNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraPositionZNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraRotationXNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraRotationYNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraRotationZNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraRadiusNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraLookAtXNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraLookAtYNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraLookAtZNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputHeightNumericUpDown)).BeginInit();
            this.ModelGroupBox.SuspendLayout();
            this.CameraGroupBox.SuspendLayout();
            this.FitGroupBox.SuspendLayout();
            this.HeightColoringGroupBox.SuspendLayout();
            this.OutputSizeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoadModelButton
            // 
            this.LoadModelButton.Location = new System.Drawing.Point(10, 19);
            this.LoadModelButton.Name = "LoadModelButton";
            this.LoadModelButton.Size = new System.Drawing.Size(105, 23);
            this.LoadModelButton.TabIndex = 0;
            this.LoadModelButton.Text = "Load Model";
            this.LoadModelButton.UseVisualStyleBackColor = true;
            this.LoadModelButton.Click += new System.EventHandler(this.LoadModelButton_Click);
            // 
            // ModelPositionLabel
            // 
            this.ModelPositionLabel.AutoSize = true;
            this.ModelPositionLabel.Location = new System.Drawing.Point(10, 52);
            this.ModelPositionLabel.Name = "ModelPositionLabel";
            this.ModelPositionLabel.TabIndex = 0;
            this.ModelPositionLabel.Text = "Position (X, Y, Z):";
            // 
            // PositionXNumericUpDown
            // 
            this.PositionXNumericUpDown.DecimalPlaces = 2;
            this.PositionXNumericUpDown.Location = new System.Drawing.Point(125, 50);
            this.PositionXNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.PositionXNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.PositionXNumericUpDown.Name = "PositionXNumericUpDown";
            this.PositionXNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.PositionXNumericUpDown.TabIndex = 1;
            this.PositionXNumericUpDown.ValueChanged += new System.EventHandler(this.ModelField_ValueChanged);
            // 
            // PositionYNumericUpDown
            // 
            this.PositionYNumericUpDown.DecimalPlaces = 2;
            this.PositionYNumericUpDown.Location = new System.Drawing.Point(205, 50);
            this.PositionYNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.PositionYNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.PositionYNumericUpDown.Name = "PositionYNumericUpDown";
            this.PositionYNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.PositionYNumericUpDown.TabIndex = 2;
            this.PositionYNumericUpDown.ValueChanged += new System.EventHandler(this.ModelField_ValueChanged);
            // 
            // PositionZNumericUpDown
            // 
            this.PositionZNumericUpDown.DecimalPlaces = 2;
            this.PositionZNumericUpDown.Location = new System.Drawing.Point(285, 50);
            this.PositionZNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.PositionZNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.PositionZNumericUpDown.Name = "PositionZNumericUpDown";
            this.PositionZNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.PositionZNumericUpDown.TabIndex = 3;
            this.PositionZNumericUpDown.ValueChanged += new System.EventHandler(this.ModelField_ValueChanged);
            // 
            // ModelScaleLabel
            // 
            this.ModelScaleLabel.AutoSize = true;
            this.ModelScaleLabel.Location = new System.Drawing.Point(10, 78);
            this.ModelScaleLabel.Name = "ModelScaleLabel";
            this.ModelScaleLabel.TabIndex = 0;
            this.ModelScaleLabel.Text = "Scale (X, Y, Z):";
            // 
            // ScaleXNumericUpDown
            // 
            this.ScaleXNumericUpDown.DecimalPlaces = 2;
            this.ScaleXNumericUpDown.Location = new System.Drawing.Point(125, 76);
            this.ScaleXNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.ScaleXNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.ScaleXNumericUpDown.Name = "ScaleXNumericUpDown";
            this.ScaleXNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.ScaleXNumericUpDown.TabIndex = 4;
            this.ScaleXNumericUpDown.ValueChanged += new System.EventHandler(this.ModelField_ValueChanged);
            // 
            // ScaleYNumericUpDown
            // 
            this.ScaleYNumericUpDown.DecimalPlaces = 2;
            this.ScaleYNumericUpDown.Location = new System.Drawing.Point(205, 76);
            this.ScaleYNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.ScaleYNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.ScaleYNumericUpDown.Name = "ScaleYNumericUpDown";
            this.ScaleYNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.ScaleYNumericUpDown.TabIndex = 5;
            this.ScaleYNumericUpDown.ValueChanged += new System.EventHandler(this.ModelField_ValueChanged);
            // 
            // ScaleZNumericUpDown
            // 
            this.ScaleZNumericUpDown.DecimalPlaces = 2;
            this.ScaleZNumericUpDown.Location = new System.Drawing.Point(285, 76);
            this.ScaleZNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.ScaleZNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.ScaleZNumericUpDown.Name = "ScaleZNumericUpDown";
            this.ScaleZNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.ScaleZNumericUpDown.TabIndex = 6;
            this.ScaleZNumericUpDown.ValueChanged += new System.EventHandler(this.ModelField_ValueChanged);
            // 
            // ModelRotationLabel
            // 
            this.ModelRotationLabel.AutoSize = true;
            this.ModelRotationLabel.Location = new System.Drawing.Point(10, 104);
            this.ModelRotationLabel.Name = "ModelRotationLabel";
            this.ModelRotationLabel.TabIndex = 0;
            this.ModelRotationLabel.Text = "Rotation (X, Y, Z):";
            // 
            // RotationXNumericUpDown
            // 
            this.RotationXNumericUpDown.DecimalPlaces = 2;
            this.RotationXNumericUpDown.Location = new System.Drawing.Point(125, 102);
            this.RotationXNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.RotationXNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.RotationXNumericUpDown.Name = "RotationXNumericUpDown";
            this.RotationXNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.RotationXNumericUpDown.TabIndex = 7;
            this.RotationXNumericUpDown.ValueChanged += new System.EventHandler(this.ModelField_ValueChanged);
            // 
            // RotationYNumericUpDown
            // 
            this.RotationYNumericUpDown.DecimalPlaces = 2;
            this.RotationYNumericUpDown.Location = new System.Drawing.Point(205, 102);
            this.RotationYNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.RotationYNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.RotationYNumericUpDown.Name = "RotationYNumericUpDown";
            this.RotationYNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.RotationYNumericUpDown.TabIndex = 8;
            this.RotationYNumericUpDown.ValueChanged += new System.EventHandler(this.ModelField_ValueChanged);
            // 
            // RotationZNumericUpDown
            // 
            this.RotationZNumericUpDown.DecimalPlaces = 2;
            this.RotationZNumericUpDown.Location = new System.Drawing.Point(285, 102);
            this.RotationZNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.RotationZNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.RotationZNumericUpDown.Name = "RotationZNumericUpDown";
            this.RotationZNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.RotationZNumericUpDown.TabIndex = 9;
            this.RotationZNumericUpDown.ValueChanged += new System.EventHandler(this.ModelField_ValueChanged);
            // 
            // CameraPositionLabel
            // 
            this.CameraPositionLabel.AutoSize = true;
            this.CameraPositionLabel.Location = new System.Drawing.Point(10, 21);
            this.CameraPositionLabel.Name = "CameraPositionLabel";
            this.CameraPositionLabel.TabIndex = 0;
            this.CameraPositionLabel.Text = "Position (X, Y, Z):";
            // 
            // CameraPositionXNumericUpDown
            // 
            this.CameraPositionXNumericUpDown.DecimalPlaces = 2;
            this.CameraPositionXNumericUpDown.Location = new System.Drawing.Point(125, 19);
            this.CameraPositionXNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraPositionXNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraPositionXNumericUpDown.Name = "CameraPositionXNumericUpDown";
            this.CameraPositionXNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraPositionXNumericUpDown.TabIndex = 0;
            this.CameraPositionXNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // CameraPositionYNumericUpDown
            // 
            this.CameraPositionYNumericUpDown.DecimalPlaces = 2;
            this.CameraPositionYNumericUpDown.Location = new System.Drawing.Point(205, 19);
            this.CameraPositionYNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraPositionYNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraPositionYNumericUpDown.Name = "CameraPositionYNumericUpDown";
            this.CameraPositionYNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraPositionYNumericUpDown.TabIndex = 1;
            this.CameraPositionYNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // CameraPositionZNumericUpDown
            // 
            this.CameraPositionZNumericUpDown.DecimalPlaces = 2;
            this.CameraPositionZNumericUpDown.Location = new System.Drawing.Point(285, 19);
            this.CameraPositionZNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraPositionZNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraPositionZNumericUpDown.Name = "CameraPositionZNumericUpDown";
            this.CameraPositionZNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraPositionZNumericUpDown.TabIndex = 2;
            this.CameraPositionZNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // CameraRotationLabel
            // 
            this.CameraRotationLabel.AutoSize = true;
            this.CameraRotationLabel.Location = new System.Drawing.Point(10, 47);
            this.CameraRotationLabel.Name = "CameraRotationLabel";
            this.CameraRotationLabel.TabIndex = 0;
            this.CameraRotationLabel.Text = "Rotation (X, Y, Z):";
            // 
            // CameraRotationXNumericUpDown
            // 
            this.CameraRotationXNumericUpDown.DecimalPlaces = 2;
            this.CameraRotationXNumericUpDown.Location = new System.Drawing.Point(125, 45);
            this.CameraRotationXNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraRotationXNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraRotationXNumericUpDown.Name = "CameraRotationXNumericUpDown";
            this.CameraRotationXNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraRotationXNumericUpDown.TabIndex = 3;
            this.CameraRotationXNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // CameraRotationYNumericUpDown
            // 
            this.CameraRotationYNumericUpDown.DecimalPlaces = 2;
            this.CameraRotationYNumericUpDown.Location = new System.Drawing.Point(205, 45);
            this.CameraRotationYNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraRotationYNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraRotationYNumericUpDown.Name = "CameraRotationYNumericUpDown";
            this.CameraRotationYNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraRotationYNumericUpDown.TabIndex = 4;
            this.CameraRotationYNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // CameraRotationZNumericUpDown
            // 
            this.CameraRotationZNumericUpDown.DecimalPlaces = 2;
            this.CameraRotationZNumericUpDown.Location = new System.Drawing.Point(285, 45);
            this.CameraRotationZNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraRotationZNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraRotationZNumericUpDown.Name = "CameraRotationZNumericUpDown";
            this.CameraRotationZNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraRotationZNumericUpDown.TabIndex = 5;
            this.CameraRotationZNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // IsArcBallCameraCheckBox
            // 
            this.IsArcBallCameraCheckBox.AutoSize = true;
            this.IsArcBallCameraCheckBox.Location = new System.Drawing.Point(13, 73);
            this.IsArcBallCameraCheckBox.Name = "IsArcBallCameraCheckBox";
            this.IsArcBallCameraCheckBox.TabIndex = 6;
            this.IsArcBallCameraCheckBox.Text = "Arcball camera";
            this.IsArcBallCameraCheckBox.UseVisualStyleBackColor = true;
            this.IsArcBallCameraCheckBox.CheckedChanged += new System.EventHandler(this.CameraField_CheckedChanged);
            // 
            // CameraRadiusLabel
            // 
            this.CameraRadiusLabel.AutoSize = true;
            this.CameraRadiusLabel.Location = new System.Drawing.Point(150, 75);
            this.CameraRadiusLabel.Name = "CameraRadiusLabel";
            this.CameraRadiusLabel.TabIndex = 0;
            this.CameraRadiusLabel.Text = "Radius:";
            // 
            // CameraRadiusNumericUpDown
            // 
            this.CameraRadiusNumericUpDown.DecimalPlaces = 2;
            this.CameraRadiusNumericUpDown.Location = new System.Drawing.Point(205, 71);
            this.CameraRadiusNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraRadiusNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraRadiusNumericUpDown.Name = "CameraRadiusNumericUpDown";
            this.CameraRadiusNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraRadiusNumericUpDown.TabIndex = 7;
            this.CameraRadiusNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // CameraLookAtLabel
            // 
            this.CameraLookAtLabel.AutoSize = true;
            this.CameraLookAtLabel.Location = new System.Drawing.Point(10, 99);
            this.CameraLookAtLabel.Name = "CameraLookAtLabel";
            this.CameraLookAtLabel.TabIndex = 0;
            this.CameraLookAtLabel.Text = "Look at (X, Y, Z):";
            // 
            // CameraLookAtXNumericUpDown
            // 
            this.CameraLookAtXNumericUpDown.DecimalPlaces = 2;
            this.CameraLookAtXNumericUpDown.Location = new System.Drawing.Point(125, 97);
            this.CameraLookAtXNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraLookAtXNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraLookAtXNumericUpDown.Name = "CameraLookAtXNumericUpDown";
            this.CameraLookAtXNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraLookAtXNumericUpDown.TabIndex = 8;
            this.CameraLookAtXNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // CameraLookAtYNumericUpDown
            // 
            this.CameraLookAtYNumericUpDown.DecimalPlaces = 2;
            this.CameraLookAtYNumericUpDown.Location = new System.Drawing.Point(205, 97);
            this.CameraLookAtYNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraLookAtYNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraLookAtYNumericUpDown.Name = "CameraLookAtYNumericUpDown";
            this.CameraLookAtYNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraLookAtYNumericUpDown.TabIndex = 9;
            this.CameraLookAtYNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // CameraLookAtZNumericUpDown
            // 
            this.CameraLookAtZNumericUpDown.DecimalPlaces = 2;
            this.CameraLookAtZNumericUpDown.Location = new System.Drawing.Point(285, 97);
            this.CameraLookAtZNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.CameraLookAtZNumericUpDown.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.CameraLookAtZNumericUpDown.Name = "CameraLookAtZNumericUpDown";
            this.CameraLookAtZNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.CameraLookAtZNumericUpDown.TabIndex = 10;
            this.CameraLookAtZNumericUpDown.ValueChanged += new System.EventHandler(this.CameraField_ValueChanged);
            // 
            // OrthographicRadioButton
            // 
            this.OrthographicRadioButton.AutoSize = true;
            this.OrthographicRadioButton.Checked = true;
            this.OrthographicRadioButton.Location = new System.Drawing.Point(13, 125);
            this.OrthographicRadioButton.Name = "OrthographicRadioButton";
            this.OrthographicRadioButton.TabIndex = 11;
            this.OrthographicRadioButton.TabStop = true;
            this.OrthographicRadioButton.Text = "Orthographic";
            this.OrthographicRadioButton.UseVisualStyleBackColor = true;
            this.OrthographicRadioButton.CheckedChanged += new System.EventHandler(this.ProjectionRadioButton_CheckedChanged);
            // 
            // PerspectiveRadioButton
            // 
            this.PerspectiveRadioButton.AutoSize = true;
            this.PerspectiveRadioButton.Location = new System.Drawing.Point(125, 125);
            this.PerspectiveRadioButton.Name = "PerspectiveRadioButton";
            this.PerspectiveRadioButton.TabIndex = 12;
            this.PerspectiveRadioButton.Text = "Perspective";
            this.PerspectiveRadioButton.UseVisualStyleBackColor = true;
            this.PerspectiveRadioButton.CheckedChanged += new System.EventHandler(this.ProjectionRadioButton_CheckedChanged);
            // 
            // FitFromAboveButton
            // 
            this.FitFromAboveButton.Location = new System.Drawing.Point(10, 19);
            this.FitFromAboveButton.Name = "FitFromAboveButton";
            this.FitFromAboveButton.Size = new System.Drawing.Size(110, 23);
            this.FitFromAboveButton.TabIndex = 0;
            this.FitFromAboveButton.Text = "From Above";
            this.FitFromAboveButton.UseVisualStyleBackColor = true;
            this.FitFromAboveButton.Click += new System.EventHandler(this.FitFromAboveButton_Click);
            // 
            // FitFrontButton
            // 
            this.FitFrontButton.Location = new System.Drawing.Point(132, 19);
            this.FitFrontButton.Name = "FitFrontButton";
            this.FitFrontButton.Size = new System.Drawing.Size(110, 23);
            this.FitFrontButton.TabIndex = 1;
            this.FitFrontButton.Text = "Front";
            this.FitFrontButton.UseVisualStyleBackColor = true;
            this.FitFrontButton.Click += new System.EventHandler(this.FitFrontButton_Click);
            // 
            // FitAnyAngleButton
            // 
            this.FitAnyAngleButton.Location = new System.Drawing.Point(254, 19);
            this.FitAnyAngleButton.Name = "FitAnyAngleButton";
            this.FitAnyAngleButton.Size = new System.Drawing.Size(110, 23);
            this.FitAnyAngleButton.TabIndex = 2;
            this.FitAnyAngleButton.Text = "Any Angle";
            this.FitAnyAngleButton.UseVisualStyleBackColor = true;
            this.FitAnyAngleButton.Click += new System.EventHandler(this.FitAnyAngleButton_Click);
            // 
            // HeightColoringYupButton
            // 
            this.HeightColoringYupButton.Location = new System.Drawing.Point(10, 19);
            this.HeightColoringYupButton.Name = "HeightColoringYupButton";
            this.HeightColoringYupButton.Size = new System.Drawing.Size(171, 23);
            this.HeightColoringYupButton.TabIndex = 0;
            this.HeightColoringYupButton.Text = "By Y";
            this.HeightColoringYupButton.UseVisualStyleBackColor = true;
            this.HeightColoringYupButton.Click += new System.EventHandler(this.HeightColoringYupButton_Click);
            // 
            // HeightColoringCameraAngleButton
            // 
            this.HeightColoringCameraAngleButton.Location = new System.Drawing.Point(193, 19);
            this.HeightColoringCameraAngleButton.Name = "HeightColoringCameraAngleButton";
            this.HeightColoringCameraAngleButton.Size = new System.Drawing.Size(171, 23);
            this.HeightColoringCameraAngleButton.TabIndex = 1;
            this.HeightColoringCameraAngleButton.Text = "By Camera Depth";
            this.HeightColoringCameraAngleButton.UseVisualStyleBackColor = true;
            this.HeightColoringCameraAngleButton.Click += new System.EventHandler(this.HeightColoringCameraAngleButton_Click);
            // 
            // OutputWidthLabel
            // 
            this.OutputWidthLabel.AutoSize = true;
            this.OutputWidthLabel.Location = new System.Drawing.Point(10, 23);
            this.OutputWidthLabel.Name = "OutputWidthLabel";
            this.OutputWidthLabel.TabIndex = 0;
            this.OutputWidthLabel.Text = "Width:";
            // 
            // OutputWidthNumericUpDown
            // 
            this.OutputWidthNumericUpDown.Location = new System.Drawing.Point(60, 19);
            this.OutputWidthNumericUpDown.Maximum = new decimal(new int[] {
            8192,
            0,
            0,
            0});
            this.OutputWidthNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.OutputWidthNumericUpDown.Name = "OutputWidthNumericUpDown";
            this.OutputWidthNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.OutputWidthNumericUpDown.TabIndex = 0;
            this.OutputWidthNumericUpDown.Value = new decimal(new int[] {
            768,
            0,
            0,
            0});
            // 
            // OutputHeightLabel
            // 
            this.OutputHeightLabel.AutoSize = true;
            this.OutputHeightLabel.Location = new System.Drawing.Point(150, 23);
            this.OutputHeightLabel.Name = "OutputHeightLabel";
            this.OutputHeightLabel.TabIndex = 0;
            this.OutputHeightLabel.Text = "Height:";
            // 
            // OutputHeightNumericUpDown
            // 
            this.OutputHeightNumericUpDown.Location = new System.Drawing.Point(200, 19);
            this.OutputHeightNumericUpDown.Maximum = new decimal(new int[] {
            8192,
            0,
            0,
            0});
            this.OutputHeightNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.OutputHeightNumericUpDown.Name = "OutputHeightNumericUpDown";
            this.OutputHeightNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.OutputHeightNumericUpDown.TabIndex = 1;
            this.OutputHeightNumericUpDown.Value = new decimal(new int[] {
            768,
            0,
            0,
            0});
            // 
            // SetOutputSizeButton
            // 
            this.SetOutputSizeButton.Location = new System.Drawing.Point(10, 47);
            this.SetOutputSizeButton.Name = "SetOutputSizeButton";
            this.SetOutputSizeButton.Size = new System.Drawing.Size(171, 23);
            this.SetOutputSizeButton.TabIndex = 2;
            this.SetOutputSizeButton.Text = "Set Size";
            this.SetOutputSizeButton.UseVisualStyleBackColor = true;
            this.SetOutputSizeButton.Click += new System.EventHandler(this.SetOutputSizeButton_Click);
            // 
            // OutputSizeFromTextureButton
            // 
            this.OutputSizeFromTextureButton.Location = new System.Drawing.Point(193, 47);
            this.OutputSizeFromTextureButton.Name = "OutputSizeFromTextureButton";
            this.OutputSizeFromTextureButton.Size = new System.Drawing.Size(171, 23);
            this.OutputSizeFromTextureButton.TabIndex = 3;
            this.OutputSizeFromTextureButton.Text = "Size From Texture";
            this.OutputSizeFromTextureButton.UseVisualStyleBackColor = true;
            this.OutputSizeFromTextureButton.Click += new System.EventHandler(this.OutputSizeFromTextureButton_Click);
            // 
            // SaveHeightMapButton
            // 
            this.SaveHeightMapButton.Location = new System.Drawing.Point(12, 516);
            this.SaveHeightMapButton.Name = "SaveHeightMapButton";
            this.SaveHeightMapButton.Size = new System.Drawing.Size(375, 23);
            this.SaveHeightMapButton.TabIndex = 5;
            this.SaveHeightMapButton.Text = "Save Height Map";
            this.SaveHeightMapButton.UseVisualStyleBackColor = true;
            this.SaveHeightMapButton.Click += new System.EventHandler(this.SaveHeightMapButton_Click);
            // 
            // ModelGroupBox
            // 
            this.ModelGroupBox.Controls.Add(this.LoadModelButton);
            this.ModelGroupBox.Controls.Add(this.ModelPositionLabel);
            this.ModelGroupBox.Controls.Add(this.PositionXNumericUpDown);
            this.ModelGroupBox.Controls.Add(this.PositionYNumericUpDown);
            this.ModelGroupBox.Controls.Add(this.PositionZNumericUpDown);
            this.ModelGroupBox.Controls.Add(this.ModelScaleLabel);
            this.ModelGroupBox.Controls.Add(this.ScaleXNumericUpDown);
            this.ModelGroupBox.Controls.Add(this.ScaleYNumericUpDown);
            this.ModelGroupBox.Controls.Add(this.ScaleZNumericUpDown);
            this.ModelGroupBox.Controls.Add(this.ModelRotationLabel);
            this.ModelGroupBox.Controls.Add(this.RotationXNumericUpDown);
            this.ModelGroupBox.Controls.Add(this.RotationYNumericUpDown);
            this.ModelGroupBox.Controls.Add(this.RotationZNumericUpDown);
            this.ModelGroupBox.Location = new System.Drawing.Point(12, 12);
            this.ModelGroupBox.Name = "ModelGroupBox";
            this.ModelGroupBox.Size = new System.Drawing.Size(375, 134);
            this.ModelGroupBox.TabIndex = 0;
            this.ModelGroupBox.TabStop = false;
            this.ModelGroupBox.Text = "Model";
            // 
            // CameraGroupBox
            // 
            this.CameraGroupBox.Controls.Add(this.CameraPositionLabel);
            this.CameraGroupBox.Controls.Add(this.CameraPositionXNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.CameraPositionYNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.CameraPositionZNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.CameraRotationLabel);
            this.CameraGroupBox.Controls.Add(this.CameraRotationXNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.CameraRotationYNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.CameraRotationZNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.IsArcBallCameraCheckBox);
            this.CameraGroupBox.Controls.Add(this.CameraRadiusLabel);
            this.CameraGroupBox.Controls.Add(this.CameraRadiusNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.CameraLookAtLabel);
            this.CameraGroupBox.Controls.Add(this.CameraLookAtXNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.CameraLookAtYNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.CameraLookAtZNumericUpDown);
            this.CameraGroupBox.Controls.Add(this.OrthographicRadioButton);
            this.CameraGroupBox.Controls.Add(this.PerspectiveRadioButton);
            this.CameraGroupBox.Location = new System.Drawing.Point(12, 152);
            this.CameraGroupBox.Name = "CameraGroupBox";
            this.CameraGroupBox.Size = new System.Drawing.Size(375, 154);
            this.CameraGroupBox.TabIndex = 1;
            this.CameraGroupBox.TabStop = false;
            this.CameraGroupBox.Text = "Camera";
            // 
            // FitGroupBox
            // 
            this.FitGroupBox.Controls.Add(this.FitFromAboveButton);
            this.FitGroupBox.Controls.Add(this.FitFrontButton);
            this.FitGroupBox.Controls.Add(this.FitAnyAngleButton);
            this.FitGroupBox.Location = new System.Drawing.Point(12, 312);
            this.FitGroupBox.Name = "FitGroupBox";
            this.FitGroupBox.Size = new System.Drawing.Size(375, 52);
            this.FitGroupBox.TabIndex = 2;
            this.FitGroupBox.TabStop = false;
            this.FitGroupBox.Text = "Fit model to view";
            // 
            // HeightColoringGroupBox
            // 
            this.HeightColoringGroupBox.Controls.Add(this.HeightColoringYupButton);
            this.HeightColoringGroupBox.Controls.Add(this.HeightColoringCameraAngleButton);
            this.HeightColoringGroupBox.Location = new System.Drawing.Point(12, 370);
            this.HeightColoringGroupBox.Name = "HeightColoringGroupBox";
            this.HeightColoringGroupBox.Size = new System.Drawing.Size(375, 52);
            this.HeightColoringGroupBox.TabIndex = 3;
            this.HeightColoringGroupBox.TabStop = false;
            this.HeightColoringGroupBox.Text = "Height coloring";
            // 
            // OutputSizeGroupBox
            // 
            this.OutputSizeGroupBox.Controls.Add(this.OutputWidthLabel);
            this.OutputSizeGroupBox.Controls.Add(this.OutputWidthNumericUpDown);
            this.OutputSizeGroupBox.Controls.Add(this.OutputHeightLabel);
            this.OutputSizeGroupBox.Controls.Add(this.OutputHeightNumericUpDown);
            this.OutputSizeGroupBox.Controls.Add(this.SetOutputSizeButton);
            this.OutputSizeGroupBox.Controls.Add(this.OutputSizeFromTextureButton);
            this.OutputSizeGroupBox.Location = new System.Drawing.Point(12, 428);
            this.OutputSizeGroupBox.Name = "OutputSizeGroupBox";
            this.OutputSizeGroupBox.Size = new System.Drawing.Size(375, 80);
            this.OutputSizeGroupBox.TabIndex = 4;
            this.OutputSizeGroupBox.TabStop = false;
            this.OutputSizeGroupBox.Text = "Output size";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 551);
            this.Controls.Add(this.SaveHeightMapButton);
            this.Controls.Add(this.OutputSizeGroupBox);
            this.Controls.Add(this.HeightColoringGroupBox);
            this.Controls.Add(this.FitGroupBox);
            this.Controls.Add(this.CameraGroupBox);
            this.Controls.Add(this.ModelGroupBox);
            this.Name = "MainForm";
            this.Text = "Height Map Controls";
            ((System.ComponentModel.ISupportInitialize)(this.PositionXNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionYNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionZNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScaleXNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScaleYNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScaleZNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotationXNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotationYNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RotationZNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraPositionXNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraPositionYNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraPositionZNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraRotationXNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraRotationYNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraRotationZNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraRadiusNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraLookAtXNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraLookAtYNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraLookAtZNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputHeightNumericUpDown)).EndInit();
            this.ModelGroupBox.ResumeLayout(false);
            this.ModelGroupBox.PerformLayout();
            this.CameraGroupBox.ResumeLayout(false);
            this.CameraGroupBox.PerformLayout();
            this.FitGroupBox.ResumeLayout(false);
            this.FitGroupBox.PerformLayout();
            this.HeightColoringGroupBox.ResumeLayout(false);
            this.HeightColoringGroupBox.PerformLayout();
            this.OutputSizeGroupBox.ResumeLayout(false);
            this.OutputSizeGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button LoadModelButton;
        private System.Windows.Forms.Label ModelPositionLabel;
        private System.Windows.Forms.NumericUpDown PositionXNumericUpDown;
        private System.Windows.Forms.NumericUpDown PositionYNumericUpDown;
        private System.Windows.Forms.NumericUpDown PositionZNumericUpDown;
        private System.Windows.Forms.Label ModelScaleLabel;
        private System.Windows.Forms.NumericUpDown ScaleXNumericUpDown;
        private System.Windows.Forms.NumericUpDown ScaleYNumericUpDown;
        private System.Windows.Forms.NumericUpDown ScaleZNumericUpDown;
        private System.Windows.Forms.Label ModelRotationLabel;
        private System.Windows.Forms.NumericUpDown RotationXNumericUpDown;
        private System.Windows.Forms.NumericUpDown RotationYNumericUpDown;
        private System.Windows.Forms.NumericUpDown RotationZNumericUpDown;
        private System.Windows.Forms.GroupBox ModelGroupBox;
        private System.Windows.Forms.Label CameraPositionLabel;
        private System.Windows.Forms.NumericUpDown CameraPositionXNumericUpDown;
        private System.Windows.Forms.NumericUpDown CameraPositionYNumericUpDown;
        private System.Windows.Forms.NumericUpDown CameraPositionZNumericUpDown;
        private System.Windows.Forms.Label CameraRotationLabel;
        private System.Windows.Forms.NumericUpDown CameraRotationXNumericUpDown;
        private System.Windows.Forms.NumericUpDown CameraRotationYNumericUpDown;
        private System.Windows.Forms.NumericUpDown CameraRotationZNumericUpDown;
        private System.Windows.Forms.CheckBox IsArcBallCameraCheckBox;
        private System.Windows.Forms.Label CameraRadiusLabel;
        private System.Windows.Forms.NumericUpDown CameraRadiusNumericUpDown;
        private System.Windows.Forms.Label CameraLookAtLabel;
        private System.Windows.Forms.NumericUpDown CameraLookAtXNumericUpDown;
        private System.Windows.Forms.NumericUpDown CameraLookAtYNumericUpDown;
        private System.Windows.Forms.NumericUpDown CameraLookAtZNumericUpDown;
        private System.Windows.Forms.RadioButton OrthographicRadioButton;
        private System.Windows.Forms.RadioButton PerspectiveRadioButton;
        private System.Windows.Forms.GroupBox CameraGroupBox;
        private System.Windows.Forms.Button FitFromAboveButton;
        private System.Windows.Forms.Button FitFrontButton;
        private System.Windows.Forms.Button FitAnyAngleButton;
        private System.Windows.Forms.GroupBox FitGroupBox;
        private System.Windows.Forms.Button HeightColoringYupButton;
        private System.Windows.Forms.Button HeightColoringCameraAngleButton;
        private System.Windows.Forms.GroupBox HeightColoringGroupBox;
        private System.Windows.Forms.Label OutputWidthLabel;
        private System.Windows.Forms.NumericUpDown OutputWidthNumericUpDown;
        private System.Windows.Forms.Label OutputHeightLabel;
        private System.Windows.Forms.NumericUpDown OutputHeightNumericUpDown;
        private System.Windows.Forms.Button SetOutputSizeButton;
        private System.Windows.Forms.Button OutputSizeFromTextureButton;
        private System.Windows.Forms.GroupBox OutputSizeGroupBox;
        private System.Windows.Forms.Button SaveHeightMapButton;
    }
}
