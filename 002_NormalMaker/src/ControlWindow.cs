/*
 * A Windows Forms control panel that drives an XNA game's texture effects through the shared
 * EffectRenderer.Instance. The designer half builds the controls and wires each control event to a
 * handler. The handwritten half keeps the Game, fills the effect list from the renderer's Effects
 * dictionary and seeds some spinners from the effect wrappers. Each parameter handler writes its
 * value into the wrapper looked up by a string key, then usually re-renders through
 * UpdateDisplayTexture when that effect is the current one. The buttons move texture references
 * between Working, Original, Temp and Display, and closing the window exits the game.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace NormalMaker
{
    public partial class ControlWindow : Form
    {
        /// <summary>
        /// Set in the constructor before InitializeComponent runs; supplies the GraphicsDevice for
        /// texture loading and is told to Exit when the window closes.
        /// </summary>
        private Game _game;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container only on an explicit Dispose (disposing
        /// true), then lets the Form release the window and its child controls.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.EffectsComboBox = new System.Windows.Forms.ComboBox();
            this.effectRendererBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.EffectParametersTab = new System.Windows.Forms.TabControl();
            this.Grayscale = new System.Windows.Forms.TabPage();
            this.GrayscaleChoice0radioButton = new System.Windows.Forms.RadioButton();
            this.GrayscaleChoice1radioButton = new System.Windows.Forms.RadioButton();
            this.NormalFromHeight = new System.Windows.Forms.TabPage();
            this.DeltaPixelDistanceYnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.DeltaPixelDistanceXnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.NormalIntensityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.GaussianBlur = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.GaussianBlurRadiusNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Gamma = new System.Windows.Forms.TabPage();
            this.GammaNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.Median = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.MedianColorInvariantradioButton = new System.Windows.Forms.RadioButton();
            this.MedianColorCaringradioButton = new System.Windows.Forms.RadioButton();
            this.MedianOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.Sobel = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.SobelEdgeDiffRadioButton = new System.Windows.Forms.RadioButton();
            this.SobelToNormalRadioButton = new System.Windows.Forms.RadioButton();
            this.SobelIntensityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.HSV = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.HueShiftNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.SaturationShiftNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.ValueShiftNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.LoadTextureButton = new System.Windows.Forms.Button();
            this.SaveTextureButton = new System.Windows.Forms.Button();
            this.RestoreOriginalTextureButton = new System.Windows.Forms.Button();
            this.ApplyEffectButton = new System.Windows.Forms.Button();
            this.ShowOriginalCheckBox = new System.Windows.Forms.CheckBox();
            this.ShowWorkingCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.effectRendererBindingSource)).BeginInit();
            this.EffectParametersTab.SuspendLayout();
            this.Grayscale.SuspendLayout();
            this.NormalFromHeight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DeltaPixelDistanceYnumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeltaPixelDistanceXnumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NormalIntensityNumericUpDown)).BeginInit();
            this.GaussianBlur.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GaussianBlurRadiusNumericUpDown)).BeginInit();
            this.Gamma.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GammaNumericUpDown)).BeginInit();
            this.Median.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MedianOffsetNumericUpDown)).BeginInit();
            this.Sobel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SobelIntensityNumericUpDown)).BeginInit();
            this.HSV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HueShiftNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaturationShiftNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValueShiftNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // EffectsComboBox
            // 
            this.EffectsComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.effectRendererBindingSource, "Effects", true));
            this.EffectsComboBox.FormattingEnabled = true;
            this.EffectsComboBox.Location = new System.Drawing.Point(109, 48);
            this.EffectsComboBox.Name = "EffectsComboBox";
            this.EffectsComboBox.Size = new System.Drawing.Size(142, 21);
            this.EffectsComboBox.TabIndex = 0;
            this.EffectsComboBox.SelectedIndexChanged += new System.EventHandler(this.EffectsComboBox_SelectedIndexChanged);
            // 
            // effectRendererBindingSource
            // 
            this.effectRendererBindingSource.DataSource = typeof(NormalMaker.EffectRenderer);
            // 
            // EffectParametersTab
            // 
            this.EffectParametersTab.Controls.Add(this.Grayscale);
            this.EffectParametersTab.Controls.Add(this.NormalFromHeight);
            this.EffectParametersTab.Controls.Add(this.GaussianBlur);
            this.EffectParametersTab.Controls.Add(this.Gamma);
            this.EffectParametersTab.Controls.Add(this.Median);
            this.EffectParametersTab.Controls.Add(this.Sobel);
            this.EffectParametersTab.Controls.Add(this.HSV);
            this.EffectParametersTab.Location = new System.Drawing.Point(16, 121);
            this.EffectParametersTab.Multiline = true;
            this.EffectParametersTab.Name = "EffectParametersTab";
            this.EffectParametersTab.SelectedIndex = 0;
            this.EffectParametersTab.Size = new System.Drawing.Size(368, 189);
            this.EffectParametersTab.TabIndex = 1;
            // 
            // Grayscale
            // 
            this.Grayscale.Controls.Add(this.GrayscaleChoice0radioButton);
            this.Grayscale.Controls.Add(this.GrayscaleChoice1radioButton);
            this.Grayscale.Location = new System.Drawing.Point(4, 22);
            this.Grayscale.Name = "Grayscale";
            this.Grayscale.Size = new System.Drawing.Size(360, 163);
            this.Grayscale.TabIndex = 4;
            this.Grayscale.Text = "To Gray";
            this.Grayscale.UseVisualStyleBackColor = true;
            // 
            // GrayscaleChoice0radioButton
            // 
            this.GrayscaleChoice0radioButton.AutoSize = true;
            this.GrayscaleChoice0radioButton.Location = new System.Drawing.Point(24, 45);
            this.GrayscaleChoice0radioButton.Name = "GrayscaleChoice0radioButton";
            this.GrayscaleChoice0radioButton.Size = new System.Drawing.Size(127, 17);
            this.GrayscaleChoice0radioButton.TabIndex = 2;
            this.GrayscaleChoice0radioButton.Text = "Human sight adjusted";
            this.GrayscaleChoice0radioButton.UseVisualStyleBackColor = true;
            this.GrayscaleChoice0radioButton.CheckedChanged += new System.EventHandler(this.GrayscaleChoice0radioButton_CheckedChanged);
            // 
            // GrayscaleChoice1radioButton
            // 
            this.GrayscaleChoice1radioButton.AutoSize = true;
            this.GrayscaleChoice1radioButton.Checked = true;
            this.GrayscaleChoice1radioButton.Location = new System.Drawing.Point(24, 21);
            this.GrayscaleChoice1radioButton.Name = "GrayscaleChoice1radioButton";
            this.GrayscaleChoice1radioButton.Size = new System.Drawing.Size(143, 17);
            this.GrayscaleChoice1radioButton.TabIndex = 1;
            this.GrayscaleChoice1radioButton.TabStop = true;
            this.GrayscaleChoice1radioButton.Text = "Regular sum/3 grayscale";
            this.GrayscaleChoice1radioButton.UseVisualStyleBackColor = true;
            this.GrayscaleChoice1radioButton.CheckedChanged += new System.EventHandler(this.GrayscaleChoice1radioButton_CheckedChanged);
            // 
            // NormalFromHeight
            // 
            this.NormalFromHeight.Controls.Add(this.DeltaPixelDistanceYnumericUpDown);
            this.NormalFromHeight.Controls.Add(this.label2);
            this.NormalFromHeight.Controls.Add(this.DeltaPixelDistanceXnumericUpDown);
            this.NormalFromHeight.Controls.Add(this.label1);
            this.NormalFromHeight.Controls.Add(this.NormalIntensityNumericUpDown);
            this.NormalFromHeight.Location = new System.Drawing.Point(4, 22);
            this.NormalFromHeight.Name = "NormalFromHeight";
            this.NormalFromHeight.Size = new System.Drawing.Size(360, 163);
            this.NormalFromHeight.TabIndex = 2;
            this.NormalFromHeight.Text = "Height to Nrm";
            this.NormalFromHeight.UseVisualStyleBackColor = true;
            // 
            // DeltaPixelDistanceYnumericUpDown
            // 
            this.DeltaPixelDistanceYnumericUpDown.DecimalPlaces = 3;
            this.DeltaPixelDistanceYnumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.DeltaPixelDistanceYnumericUpDown.Location = new System.Drawing.Point(223, 53);
            this.DeltaPixelDistanceYnumericUpDown.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.DeltaPixelDistanceYnumericUpDown.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            -2147483648});
            this.DeltaPixelDistanceYnumericUpDown.Name = "DeltaPixelDistanceYnumericUpDown";
            this.DeltaPixelDistanceYnumericUpDown.Size = new System.Drawing.Size(54, 20);
            this.DeltaPixelDistanceYnumericUpDown.TabIndex = 5;
            this.DeltaPixelDistanceYnumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.DeltaPixelDistanceYnumericUpDown.ValueChanged += new System.EventHandler(this.DeltaPixelDistanceYnumericUpDown_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(140, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Delta pixel distance ( X, Y ) :";
            // 
            // DeltaPixelDistanceXnumericUpDown
            // 
            this.DeltaPixelDistanceXnumericUpDown.DecimalPlaces = 3;
            this.DeltaPixelDistanceXnumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.DeltaPixelDistanceXnumericUpDown.Location = new System.Drawing.Point(159, 53);
            this.DeltaPixelDistanceXnumericUpDown.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.DeltaPixelDistanceXnumericUpDown.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            -2147483648});
            this.DeltaPixelDistanceXnumericUpDown.Name = "DeltaPixelDistanceXnumericUpDown";
            this.DeltaPixelDistanceXnumericUpDown.Size = new System.Drawing.Size(54, 20);
            this.DeltaPixelDistanceXnumericUpDown.TabIndex = 3;
            this.DeltaPixelDistanceXnumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.DeltaPixelDistanceXnumericUpDown.ValueChanged += new System.EventHandler(this.DeltaPixelDistanceXnumericUpDown_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Normal intensity:";
            // 
            // NormalIntensityNumericUpDown
            // 
            this.NormalIntensityNumericUpDown.DecimalPlaces = 3;
            this.NormalIntensityNumericUpDown.Location = new System.Drawing.Point(121, 23);
            this.NormalIntensityNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.NormalIntensityNumericUpDown.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.NormalIntensityNumericUpDown.Name = "NormalIntensityNumericUpDown";
            this.NormalIntensityNumericUpDown.Size = new System.Drawing.Size(68, 20);
            this.NormalIntensityNumericUpDown.TabIndex = 0;
            this.NormalIntensityNumericUpDown.ThousandsSeparator = true;
            this.NormalIntensityNumericUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.NormalIntensityNumericUpDown.ValueChanged += new System.EventHandler(this.NormalIntensityNumericUpDown_ValueChanged);
            this.NormalIntensityNumericUpDown.Leave += new System.EventHandler(this.NormalIntensityNumericUpDown_ValueChanged);
            // 
            // GaussianBlur
            // 
            this.GaussianBlur.Controls.Add(this.label4);
            this.GaussianBlur.Controls.Add(this.GaussianBlurRadiusNumericUpDown);
            this.GaussianBlur.Location = new System.Drawing.Point(4, 22);
            this.GaussianBlur.Name = "GaussianBlur";
            this.GaussianBlur.Size = new System.Drawing.Size(360, 163);
            this.GaussianBlur.TabIndex = 3;
            this.GaussianBlur.Text = "Gauss Blur";
            this.GaussianBlur.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Blur radius:";
            // 
            // GaussianBlurRadiusNumericUpDown
            // 
            this.GaussianBlurRadiusNumericUpDown.DecimalPlaces = 3;
            this.GaussianBlurRadiusNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.GaussianBlurRadiusNumericUpDown.Location = new System.Drawing.Point(89, 19);
            this.GaussianBlurRadiusNumericUpDown.Maximum = new decimal(new int[] {
            86,
            0,
            0,
            0});
            this.GaussianBlurRadiusNumericUpDown.Name = "GaussianBlurRadiusNumericUpDown";
            this.GaussianBlurRadiusNumericUpDown.Size = new System.Drawing.Size(71, 20);
            this.GaussianBlurRadiusNumericUpDown.TabIndex = 0;
            this.GaussianBlurRadiusNumericUpDown.ValueChanged += new System.EventHandler(this.GaussianBlurRadiusNumericUpDown_ValueChanged);
            // 
            // Gamma
            // 
            this.Gamma.Controls.Add(this.GammaNumericUpDown);
            this.Gamma.Controls.Add(this.label5);
            this.Gamma.Location = new System.Drawing.Point(4, 22);
            this.Gamma.Name = "Gamma";
            this.Gamma.Size = new System.Drawing.Size(360, 163);
            this.Gamma.TabIndex = 5;
            this.Gamma.Text = "Gamma";
            this.Gamma.UseVisualStyleBackColor = true;
            // 
            // GammaNumericUpDown
            // 
            this.GammaNumericUpDown.DecimalPlaces = 3;
            this.GammaNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.GammaNumericUpDown.Location = new System.Drawing.Point(89, 26);
            this.GammaNumericUpDown.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.GammaNumericUpDown.Name = "GammaNumericUpDown";
            this.GammaNumericUpDown.Size = new System.Drawing.Size(120, 20);
            this.GammaNumericUpDown.TabIndex = 1;
            this.GammaNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.GammaNumericUpDown.ValueChanged += new System.EventHandler(this.GammaNumericUpDown_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Gamma:";
            // 
            // Median
            // 
            this.Median.Controls.Add(this.label7);
            this.Median.Controls.Add(this.MedianColorInvariantradioButton);
            this.Median.Controls.Add(this.MedianColorCaringradioButton);
            this.Median.Controls.Add(this.MedianOffsetNumericUpDown);
            this.Median.Controls.Add(this.label6);
            this.Median.Location = new System.Drawing.Point(4, 22);
            this.Median.Name = "Median";
            this.Median.Size = new System.Drawing.Size(360, 163);
            this.Median.TabIndex = 6;
            this.Median.Text = "Median";
            this.Median.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(24, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Technique:";
            // 
            // MedianColorInvariantradioButton
            // 
            this.MedianColorInvariantradioButton.AutoSize = true;
            this.MedianColorInvariantradioButton.Location = new System.Drawing.Point(27, 127);
            this.MedianColorInvariantradioButton.Name = "MedianColorInvariantradioButton";
            this.MedianColorInvariantradioButton.Size = new System.Drawing.Size(92, 17);
            this.MedianColorInvariantradioButton.TabIndex = 3;
            this.MedianColorInvariantradioButton.Text = "Color invariant";
            this.MedianColorInvariantradioButton.UseVisualStyleBackColor = true;
            this.MedianColorInvariantradioButton.CheckedChanged += new System.EventHandler(this.MedianColorInvariantradioButton_CheckedChanged);
            // 
            // MedianColorCaringradioButton
            // 
            this.MedianColorCaringradioButton.AutoSize = true;
            this.MedianColorCaringradioButton.Checked = true;
            this.MedianColorCaringradioButton.Location = new System.Drawing.Point(27, 104);
            this.MedianColorCaringradioButton.Name = "MedianColorCaringradioButton";
            this.MedianColorCaringradioButton.Size = new System.Drawing.Size(81, 17);
            this.MedianColorCaringradioButton.TabIndex = 2;
            this.MedianColorCaringradioButton.TabStop = true;
            this.MedianColorCaringradioButton.Text = "Color caring";
            this.MedianColorCaringradioButton.UseVisualStyleBackColor = true;
            this.MedianColorCaringradioButton.CheckedChanged += new System.EventHandler(this.MedianColorCaringradioButton_CheckedChanged);
            // 
            // MedianOffsetNumericUpDown
            // 
            this.MedianOffsetNumericUpDown.DecimalPlaces = 2;
            this.MedianOffsetNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.MedianOffsetNumericUpDown.Location = new System.Drawing.Point(73, 37);
            this.MedianOffsetNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.MedianOffsetNumericUpDown.Name = "MedianOffsetNumericUpDown";
            this.MedianOffsetNumericUpDown.Size = new System.Drawing.Size(76, 20);
            this.MedianOffsetNumericUpDown.TabIndex = 1;
            this.MedianOffsetNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.MedianOffsetNumericUpDown.ValueChanged += new System.EventHandler(this.MedianOffsetNumericUpDown_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 39);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Radius:";
            // 
            // Sobel
            // 
            this.Sobel.Controls.Add(this.label8);
            this.Sobel.Controls.Add(this.SobelEdgeDiffRadioButton);
            this.Sobel.Controls.Add(this.SobelToNormalRadioButton);
            this.Sobel.Controls.Add(this.SobelIntensityNumericUpDown);
            this.Sobel.Controls.Add(this.label9);
            this.Sobel.Location = new System.Drawing.Point(4, 22);
            this.Sobel.Name = "Sobel";
            this.Sobel.Size = new System.Drawing.Size(360, 163);
            this.Sobel.TabIndex = 7;
            this.Sobel.Text = "Sobel";
            this.Sobel.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(24, 71);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(61, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "Technique:";
            // 
            // SobelEdgeDiffRadioButton
            // 
            this.SobelEdgeDiffRadioButton.AutoSize = true;
            this.SobelEdgeDiffRadioButton.Location = new System.Drawing.Point(27, 122);
            this.SobelEdgeDiffRadioButton.Name = "SobelEdgeDiffRadioButton";
            this.SobelEdgeDiffRadioButton.Size = new System.Drawing.Size(115, 17);
            this.SobelEdgeDiffRadioButton.TabIndex = 8;
            this.SobelEdgeDiffRadioButton.Text = "To edge difference";
            this.SobelEdgeDiffRadioButton.UseVisualStyleBackColor = true;
            this.SobelEdgeDiffRadioButton.CheckedChanged += new System.EventHandler(this.SobelEdgeDiffRadioButton_CheckedChanged);
            // 
            // SobelToNormalRadioButton
            // 
            this.SobelToNormalRadioButton.AutoSize = true;
            this.SobelToNormalRadioButton.Checked = true;
            this.SobelToNormalRadioButton.Location = new System.Drawing.Point(27, 99);
            this.SobelToNormalRadioButton.Name = "SobelToNormalRadioButton";
            this.SobelToNormalRadioButton.Size = new System.Drawing.Size(95, 17);
            this.SobelToNormalRadioButton.TabIndex = 7;
            this.SobelToNormalRadioButton.TabStop = true;
            this.SobelToNormalRadioButton.Text = "To normal map";
            this.SobelToNormalRadioButton.UseVisualStyleBackColor = true;
            this.SobelToNormalRadioButton.CheckedChanged += new System.EventHandler(this.SobelToNormalRadioButton_CheckedChanged);
            // 
            // SobelIntensityNumericUpDown
            // 
            this.SobelIntensityNumericUpDown.DecimalPlaces = 2;
            this.SobelIntensityNumericUpDown.Location = new System.Drawing.Point(73, 32);
            this.SobelIntensityNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.SobelIntensityNumericUpDown.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.SobelIntensityNumericUpDown.Name = "SobelIntensityNumericUpDown";
            this.SobelIntensityNumericUpDown.Size = new System.Drawing.Size(76, 20);
            this.SobelIntensityNumericUpDown.TabIndex = 6;
            this.SobelIntensityNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SobelIntensityNumericUpDown.ValueChanged += new System.EventHandler(this.SobelIntensityNumericUpDown_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 34);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(49, 13);
            this.label9.TabIndex = 5;
            this.label9.Text = "Intensity:";
            // 
            // HSV
            // 
            this.HSV.Controls.Add(this.label10);
            this.HSV.Controls.Add(this.HueShiftNumericUpDown);
            this.HSV.Controls.Add(this.label11);
            this.HSV.Controls.Add(this.SaturationShiftNumericUpDown);
            this.HSV.Controls.Add(this.label12);
            this.HSV.Controls.Add(this.ValueShiftNumericUpDown);
            this.HSV.Location = new System.Drawing.Point(4, 22);
            this.HSV.Name = "HSV";
            this.HSV.Size = new System.Drawing.Size(360, 163);
            this.HSV.TabIndex = 8;
            this.HSV.Text = "HSV";
            this.HSV.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(23, 28);
            this.label10.Name = "label10";
            this.label10.TabIndex = 0;
            this.label10.Text = "Hue shift:";
            // 
            // HueShiftNumericUpDown
            // 
            this.HueShiftNumericUpDown.DecimalPlaces = 2;
            this.HueShiftNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.HueShiftNumericUpDown.Location = new System.Drawing.Point(120, 26);
            this.HueShiftNumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.HueShiftNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.HueShiftNumericUpDown.Name = "HueShiftNumericUpDown";
            this.HueShiftNumericUpDown.Size = new System.Drawing.Size(120, 20);
            this.HueShiftNumericUpDown.TabIndex = 1;
            this.HueShiftNumericUpDown.ValueChanged += new System.EventHandler(this.HueShiftNumericUpDown_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(23, 58);
            this.label11.Name = "label11";
            this.label11.TabIndex = 2;
            this.label11.Text = "Saturation shift:";
            // 
            // SaturationShiftNumericUpDown
            // 
            this.SaturationShiftNumericUpDown.DecimalPlaces = 2;
            this.SaturationShiftNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.SaturationShiftNumericUpDown.Location = new System.Drawing.Point(120, 56);
            this.SaturationShiftNumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SaturationShiftNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.SaturationShiftNumericUpDown.Name = "SaturationShiftNumericUpDown";
            this.SaturationShiftNumericUpDown.Size = new System.Drawing.Size(120, 20);
            this.SaturationShiftNumericUpDown.TabIndex = 3;
            this.SaturationShiftNumericUpDown.ValueChanged += new System.EventHandler(this.SaturationShiftNumericUpDown_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(23, 88);
            this.label12.Name = "label12";
            this.label12.TabIndex = 4;
            this.label12.Text = "Value shift:";
            // 
            // ValueShiftNumericUpDown
            // 
            this.ValueShiftNumericUpDown.DecimalPlaces = 2;
            this.ValueShiftNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.ValueShiftNumericUpDown.Location = new System.Drawing.Point(120, 86);
            this.ValueShiftNumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ValueShiftNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.ValueShiftNumericUpDown.Name = "ValueShiftNumericUpDown";
            this.ValueShiftNumericUpDown.Size = new System.Drawing.Size(120, 20);
            this.ValueShiftNumericUpDown.TabIndex = 5;
            this.ValueShiftNumericUpDown.ValueChanged += new System.EventHandler(this.ValueShiftNumericUpDown_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Current effect:";
            // 
            // LoadTextureButton
            // 
            this.LoadTextureButton.Location = new System.Drawing.Point(16, 13);
            this.LoadTextureButton.Name = "LoadTextureButton";
            this.LoadTextureButton.Size = new System.Drawing.Size(90, 23);
            this.LoadTextureButton.TabIndex = 3;
            this.LoadTextureButton.Text = "Load Texture";
            this.LoadTextureButton.UseVisualStyleBackColor = true;
            this.LoadTextureButton.Click += new System.EventHandler(this.LoadTextureButton_Click);
            // 
            // SaveTextureButton
            // 
            this.SaveTextureButton.Location = new System.Drawing.Point(137, 13);
            this.SaveTextureButton.Name = "SaveTextureButton";
            this.SaveTextureButton.Size = new System.Drawing.Size(92, 23);
            this.SaveTextureButton.TabIndex = 4;
            this.SaveTextureButton.Text = "Save Texture";
            this.SaveTextureButton.UseVisualStyleBackColor = true;
            this.SaveTextureButton.Click += new System.EventHandler(this.SaveTextureButton_Click);
            // 
            // RestoreOriginalTextureButton
            // 
            this.RestoreOriginalTextureButton.Location = new System.Drawing.Point(265, 13);
            this.RestoreOriginalTextureButton.Name = "RestoreOriginalTextureButton";
            this.RestoreOriginalTextureButton.Size = new System.Drawing.Size(97, 23);
            this.RestoreOriginalTextureButton.TabIndex = 5;
            this.RestoreOriginalTextureButton.Text = "Restore Texture";
            this.RestoreOriginalTextureButton.UseVisualStyleBackColor = true;
            this.RestoreOriginalTextureButton.Click += new System.EventHandler(this.RestoreOriginalTextureButton_Click);
            // 
            // ApplyEffectButton
            // 
            this.ApplyEffectButton.Location = new System.Drawing.Point(287, 46);
            this.ApplyEffectButton.Name = "ApplyEffectButton";
            this.ApplyEffectButton.Size = new System.Drawing.Size(75, 23);
            this.ApplyEffectButton.TabIndex = 6;
            this.ApplyEffectButton.Text = "Apply Effect";
            this.ApplyEffectButton.UseVisualStyleBackColor = true;
            this.ApplyEffectButton.Click += new System.EventHandler(this.ApplyEffectButton_Click);
            // 
            // ShowOriginalCheckBox
            // 
            this.ShowOriginalCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.ShowOriginalCheckBox.AutoSize = true;
            this.ShowOriginalCheckBox.Location = new System.Drawing.Point(16, 87);
            this.ShowOriginalCheckBox.Name = "ShowOriginalCheckBox";
            this.ShowOriginalCheckBox.Size = new System.Drawing.Size(82, 23);
            this.ShowOriginalCheckBox.TabIndex = 8;
            this.ShowOriginalCheckBox.Text = "Show Original";
            this.ShowOriginalCheckBox.UseVisualStyleBackColor = true;
            this.ShowOriginalCheckBox.CheckedChanged += new System.EventHandler(this.ShowOriginalCheckBox_CheckedChanged);
            // 
            // ShowWorkingCheckBox
            // 
            this.ShowWorkingCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.ShowWorkingCheckBox.AutoSize = true;
            this.ShowWorkingCheckBox.Location = new System.Drawing.Point(109, 87);
            this.ShowWorkingCheckBox.Name = "ShowWorkingCheckBox";
            this.ShowWorkingCheckBox.Size = new System.Drawing.Size(87, 23);
            this.ShowWorkingCheckBox.TabIndex = 9;
            this.ShowWorkingCheckBox.Text = "Show Working";
            this.ShowWorkingCheckBox.UseVisualStyleBackColor = true;
            this.ShowWorkingCheckBox.CheckedChanged += new System.EventHandler(this.ShowWorkingCheckBox_CheckedChanged);
            // 
            // ControlWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 330);
            this.Controls.Add(this.ShowWorkingCheckBox);
            this.Controls.Add(this.ShowOriginalCheckBox);
            this.Controls.Add(this.ApplyEffectButton);
            this.Controls.Add(this.RestoreOriginalTextureButton);
            this.Controls.Add(this.SaveTextureButton);
            this.Controls.Add(this.LoadTextureButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.EffectParametersTab);
            this.Controls.Add(this.EffectsComboBox);
            this.Name = "ControlWindow";
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.effectRendererBindingSource)).EndInit();
            this.EffectParametersTab.ResumeLayout(false);
            this.Grayscale.ResumeLayout(false);
            this.Grayscale.PerformLayout();
            this.NormalFromHeight.ResumeLayout(false);
            this.NormalFromHeight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DeltaPixelDistanceYnumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeltaPixelDistanceXnumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NormalIntensityNumericUpDown)).EndInit();
            this.GaussianBlur.ResumeLayout(false);
            this.GaussianBlur.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GaussianBlurRadiusNumericUpDown)).EndInit();
            this.Gamma.ResumeLayout(false);
            this.Gamma.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GammaNumericUpDown)).EndInit();
            this.Median.ResumeLayout(false);
            this.Median.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MedianOffsetNumericUpDown)).EndInit();
            this.Sobel.ResumeLayout(false);
            this.Sobel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SobelIntensityNumericUpDown)).EndInit();
            this.HSV.ResumeLayout(false);
            this.HSV.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HueShiftNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaturationShiftNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValueShiftNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Designer fields: one per control or tab page built in InitializeComponent; the tab
        /// pages' Name values match the Effects dictionary keys, which the combo box handler relies
        /// on to switch tabs.
        /// </summary>
        private System.Windows.Forms.ComboBox EffectsComboBox;
        /// <summary>
        /// Designer binding source typed to EffectRenderer; SetUpBindings later gives the combo box
        /// a separate BindingSource over the Effects dictionary as its DataSource.
        /// </summary>
        private System.Windows.Forms.BindingSource effectRendererBindingSource;
        private System.Windows.Forms.TabControl EffectParametersTab;
        private System.Windows.Forms.TabPage NormalFromHeight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown NormalIntensityNumericUpDown;
        private System.Windows.Forms.NumericUpDown DeltaPixelDistanceYnumericUpDown;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown DeltaPixelDistanceXnumericUpDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button LoadTextureButton;
        private System.Windows.Forms.Button SaveTextureButton;
        private System.Windows.Forms.Button RestoreOriginalTextureButton;
        private System.Windows.Forms.Button ApplyEffectButton;
        private System.Windows.Forms.CheckBox ShowOriginalCheckBox;
        private System.Windows.Forms.CheckBox ShowWorkingCheckBox;
        private System.Windows.Forms.TabPage GaussianBlur;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown GaussianBlurRadiusNumericUpDown;
        private System.Windows.Forms.TabPage Grayscale;
        private System.Windows.Forms.RadioButton GrayscaleChoice1radioButton;
        private System.Windows.Forms.RadioButton GrayscaleChoice0radioButton;
        private System.Windows.Forms.TabPage Gamma;
        private System.Windows.Forms.NumericUpDown GammaNumericUpDown;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage Median;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton MedianColorInvariantradioButton;
        private System.Windows.Forms.RadioButton MedianColorCaringradioButton;
        private System.Windows.Forms.NumericUpDown MedianOffsetNumericUpDown;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabPage Sobel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton SobelEdgeDiffRadioButton;
        private System.Windows.Forms.RadioButton SobelToNormalRadioButton;
        private System.Windows.Forms.NumericUpDown SobelIntensityNumericUpDown;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TabPage HSV;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown HueShiftNumericUpDown;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown SaturationShiftNumericUpDown;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown ValueShiftNumericUpDown;
    }
    public partial class ControlWindow : Form
    {
        /// <summary>
        /// True until SetUpBindings finishes; only the combo box selection handler reads it, so
        /// selection changes caused by binding do not re-render.
        /// </summary>
        private bool isLoading_DontTrigger = true;
                   
        /// <summary>
        /// Order matters: _game must be set before any handler can reach GraphicsDevice or Exit,
        /// and controls must exist before SetUpBindings touches them.
        /// </summary>
        public ControlWindow(Game game)
        {           
            _game = game;

            InitializeComponent();
            
            SetUpBindings();

            // Closing this window also shuts down the game loop, so the two windows end together.
            this.FormClosing += new FormClosingEventHandler(CloseXNA); // Custom method


        }

        private void CloseXNA(object sender, FormClosingEventArgs e)
        {
            _game.Exit();
        }

        /// <summary>
        /// Binds the effect list first, then copies the current wrapper values into the spinners,
        /// then clears the loading flag last.
        /// </summary>
        private void SetUpBindings()
        {           
            // The Effects dictionary is listed through a BindingSource, so each item is a
            // KeyValuePair of effect name and IEffectWrapper, which is the type the selection
            // handler casts SelectedItem to.
            EffectsComboBox.DataSource = new BindingSource(EffectRenderer.Instance.Effects, null);

            // The dictionary key (the effect name) is the text shown in the list.
            EffectsComboBox.DisplayMember = "Key";

            EffectsComboBox.ValueMember = "Value";
                       
            // Assigning a different Value raises the ValueChanged handlers, which write the same
            // value back to the wrapper and read CurrentEffect.GetName(). The keys
            // "NormalFromHeight" and "GaussianBlur" must exist in Effects, or the indexer throws.
            NormalIntensityNumericUpDown.Value =
                (decimal)((NormalFromHeightEffectWrapper)EffectRenderer.Instance.Effects["NormalFromHeight"]).NormalIntensity;
            DeltaPixelDistanceXnumericUpDown.Value =
                (decimal)((NormalFromHeightEffectWrapper)EffectRenderer.Instance.Effects["NormalFromHeight"]).DeltaPixelDistanceX;
            DeltaPixelDistanceYnumericUpDown.Value =
                (decimal)((NormalFromHeightEffectWrapper)EffectRenderer.Instance.Effects["NormalFromHeight"]).DeltaPixelDistanceY;

            GaussianBlurRadiusNumericUpDown.Value =
                (decimal)((GaussianBlurEffectWrapper)EffectRenderer.Instance.Effects["GaussianBlur"]).BlurRadius;

          
            // From here on, combo box selection changes call UpdateDisplayTexture.
            isLoading_DontTrigger = false; // We end loading setup here.

        }

        /// <summary>
        /// A cancelled dialog passes null, which LoadTexture treats as "keep the current textures".
        /// </summary>
        private void LoadTextureButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            DialogResult result = ofd.ShowDialog();

            LoadTexture(result == DialogResult.OK ? ofd.FileName : null);
        }

        /// <summary>
        /// The load itself, apart from the dialog; a null file name keeps the working texture.
        /// </summary>
        internal void LoadTexture(string fileToLoad)
        {
            // Any chosen file replaces WorkingTexture, even if the loaded result then fails the
            // validity check below.
            if (fileToLoad != null)
            {
                EffectRenderer.Instance.WorkingTexture =
                       RuntimeTextureLoader.LoadTexture(fileToLoad, _game.GraphicsDevice);
            }

            // Only a newly loaded texture that passes the validity check replaces Original, Temp
            // and Display. After a successful load, all four references point at the same texture
            // object.
            if (fileToLoad != null && RuntimeTextureLoader.isTextureValid(EffectRenderer.Instance.WorkingTexture))
            {
                EffectRenderer.Instance.OriginalTexture = EffectRenderer.Instance.WorkingTexture;

                // Render targets are set up from the newly loaded texture before the remaining
                // references are pointed at it.
                EffectRenderer.Instance.InitializeRenderTargets( EffectRenderer.Instance.WorkingTexture );

                EffectRenderer.Instance.TempTexture = 
                    EffectRenderer.Instance.WorkingTexture;
                EffectRenderer.Instance.DisplayTexture =
                    EffectRenderer.Instance.WorkingTexture;

                // Runs the currently selected effect on the fresh texture straight after loading.
                EffectRenderer.Instance.ApplyEffectOnWorkingTexture();              
            }

        }
        
        /// <summary>
        /// Requires a loaded WorkingTexture but writes DisplayTexture, the image shown with the
        /// effect preview applied, to the chosen file.
        /// </summary>
        private void SaveTextureButton_Click(object sender, EventArgs e)
        {
            if (EffectRenderer.Instance.WorkingTexture != null)
            {
                SaveFileDialog sfd = new SaveFileDialog();

                DialogResult result = sfd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string fileToSave = sfd.FileName;
                    RuntimeTextureLoader.SaveTextureAtSpecified(fileToSave, 
                        EffectRenderer.Instance.DisplayTexture);
                }

            }
            else
            {
                MessageBox.Show("There is no loaded texture!", "Save texture error");
            }
        }

        /// <summary>
        /// Points WorkingTexture back at the OriginalTexture reference and recomputes the display
        /// from it, so later effects start over from the loaded image.
        /// </summary>
        private void RestoreOriginalTextureButton_Click(object sender, EventArgs e)
        {
            EffectRenderer.Instance.WorkingTexture = EffectRenderer.Instance.OriginalTexture;
            EffectRenderer.Instance.UpdateDisplayTexture();
        }

        /// <summary>
        /// Commits the current effect to WorkingTexture; with no valid texture it only shows a
        /// message box.
        /// </summary>
        private void ApplyEffectButton_Click(object sender, EventArgs e)
        {
            if (RuntimeTextureLoader.isTextureValid(EffectRenderer.Instance.WorkingTexture))
                EffectRenderer.Instance.ApplyEffectOnWorkingTexture();
            else
                MessageBox.Show("Texture is not loaded!", "Texture error");
        }

        /// <summary>
        /// The two check boxes act as mutually exclusive toggle buttons. Trace: with Working
        /// checked, checking Original sets Working.Checked false, which runs the other handler and
        /// sets Display. Control then returns here and sets Original, so the last assignment wins.
        /// </summary>
        private void ShowOriginalCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (ShowOriginalCheckBox.Checked)
            {
                if (ShowWorkingCheckBox.Checked)
                    ShowWorkingCheckBox.Checked = false;

                EffectRenderer.Instance.DrawnChoiceTexture = DrawnTexture.Original;
            }
            else
            {
                // With neither toggle down, the renderer draws the Display texture.
                EffectRenderer.Instance.DrawnChoiceTexture = DrawnTexture.Display;
            }
        }
        /// <summary>
        /// Mirror of the Original toggle: unchecking the other box first runs its else branch, then
        /// this handler's assignment of Working takes effect.
        /// </summary>
        private void ShowWorkingCheckBox_CheckedChanged(object sender, EventArgs e)
        {          
            if (ShowWorkingCheckBox.Checked)
            {
                if (ShowOriginalCheckBox.Checked)
                    ShowOriginalCheckBox.Checked = false;

                EffectRenderer.Instance.DrawnChoiceTexture = DrawnTexture.Working;
            }
            else
            {
                EffectRenderer.Instance.DrawnChoiceTexture = DrawnTexture.Display;
            }
        }
             
        /// <summary>
        /// Also fires during binding in SetUpBindings, so CurrentEffect is set from the first item
        /// before the flag below allows a re-render.
        /// </summary>
        private void EffectsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            KeyValuePair<string, IEffectWrapper> kvPair = (KeyValuePair<string, IEffectWrapper>)EffectsComboBox.SelectedItem;
            
            EffectRenderer.Instance.CurrentEffect = kvPair.Value;
            
            // Tabs are selected by their Name; an effect with no matching tab page leaves the
            // current tab showing.
            if (EffectParametersTab.TabPages.ContainsKey(kvPair.Key))
            {
                EffectParametersTab.SelectTab(kvPair.Key);
            }
            
            if (!isLoading_DontTrigger)
                EffectRenderer.Instance.UpdateDisplayTexture();
        }


        /// <summary>
        /// Also wired to the control's Leave event, so a typed value is pushed to the wrapper when
        /// focus moves away.
        /// </summary>
        private void NormalIntensityNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ((NormalFromHeightEffectWrapper)EffectRenderer.Instance.Effects["NormalFromHeight"]).NormalIntensity
                = (float)NormalIntensityNumericUpDown.Value;
           
            // Parameters of an effect that is not current are stored without re-rendering; they
            // apply once that effect is selected.
            if(EffectRenderer.Instance.CurrentEffect.GetName() == "NormalFromHeight")
            { EffectRenderer.Instance.UpdateDisplayTexture(); }
        }
                    
        private void DeltaPixelDistanceXnumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ((NormalFromHeightEffectWrapper)EffectRenderer.Instance.Effects["NormalFromHeight"]).DeltaPixelDistanceX
                = (float)DeltaPixelDistanceXnumericUpDown.Value;

            if (EffectRenderer.Instance.CurrentEffect.GetName() == "NormalFromHeight")
            { EffectRenderer.Instance.UpdateDisplayTexture(); }
        }
        
        private void DeltaPixelDistanceYnumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ((NormalFromHeightEffectWrapper)EffectRenderer.Instance.Effects["NormalFromHeight"]).DeltaPixelDistanceY
                = (float)DeltaPixelDistanceYnumericUpDown.Value;

            if (EffectRenderer.Instance.CurrentEffect.GetName() == "NormalFromHeight")
            { EffectRenderer.Instance.UpdateDisplayTexture(); }
        }

        /// <summary>
        /// Radius is limited to 0–86 in steps of 0.05 by the designer settings.
        /// </summary>
        private void GaussianBlurRadiusNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ((GaussianBlurEffectWrapper)EffectRenderer.Instance.Effects["GaussianBlur"]).BlurRadius
                = (float)GaussianBlurRadiusNumericUpDown.Value;

            // The spinner is disabled while the render runs and enabled again afterwards.
            if (EffectRenderer.Instance.CurrentEffect.GetName() == "GaussianBlur")
            {
                GaussianBlurRadiusNumericUpDown.Enabled = false;
                EffectRenderer.Instance.UpdateDisplayTexture();
                GaussianBlurRadiusNumericUpDown.Enabled = true;
            }

        }

        /// <summary>
        /// CheckedChanged fires on both the newly checked and the unchecked button, so the Checked
        /// test makes only the selected one write its choice.
        /// </summary>
        private void GrayscaleChoice1radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (GrayscaleChoice1radioButton.Checked)
            {
                ((GrayScaleEffectWrapper)EffectRenderer.Instance.Effects["Grayscale"]).GrayChoice = 1;

                // Unlike the other parameter handlers, the grayscale ones re-render without
                // checking which effect is current.
                EffectRenderer.Instance.UpdateDisplayTexture();
            }
        }

        private void GrayscaleChoice0radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (GrayscaleChoice0radioButton.Checked)
            {
                ((GrayScaleEffectWrapper)EffectRenderer.Instance.Effects["Grayscale"]).GrayChoice = 0;

                EffectRenderer.Instance.UpdateDisplayTexture();
            }
        }

        /// <summary>
        /// The spinner allows −100 to 100 in steps of 0.1. Only the wrapper's value is adjusted
        /// here, not the number shown in the spinner.
        /// </summary>
        private void GammaNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The spinner value arrives as a decimal and is cast to the float the wrapper stores.
            float displayedGamma = (float)GammaNumericUpDown.Value;
            float prevGamma = ((GammaEffectWrapper)EffectRenderer.Instance.Effects["Gamma"]).Gamma;

            // Gamma zero is stepped over: the value crosses to the other side of the last one.
            if( System.Math.Abs(displayedGamma) < 0.01 )
            {
                // Example: previous gamma 0.1, user steps down to 0.0, so the stored gamma becomes
                // −0.1. Stepping up from −0.1 to 0.0 stores 0.1.
                displayedGamma = -prevGamma;
            }

            ((GammaEffectWrapper)EffectRenderer.Instance.Effects["Gamma"]).Gamma = 
                displayedGamma;

            if(EffectRenderer.Instance.CurrentEffect.GetName() == "Gamma")
            {
                EffectRenderer.Instance.UpdateDisplayTexture();
            }
        }

        /// <summary>
        /// Choice 1 pairs with "Color caring" and choice 0 with "Color invariant"; the same guard
        /// against the unchecked button's event applies.
        /// </summary>
        private void MedianColorCaringradioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (MedianColorCaringradioButton.Checked)
            {
                ((MedianEffectWrapper)EffectRenderer.Instance.Effects["Median"]).TechniqueChoice = 1;

                if (EffectRenderer.Instance.CurrentEffect.GetName() == "Median")
                {
                    EffectRenderer.Instance.UpdateDisplayTexture();
                }
            }
        }
        private void MedianColorInvariantradioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (MedianColorInvariantradioButton.Checked)
            {
                ((MedianEffectWrapper)EffectRenderer.Instance.Effects["Median"]).TechniqueChoice = 0;

                if (EffectRenderer.Instance.CurrentEffect.GetName() == "Median")
                {
                    EffectRenderer.Instance.UpdateDisplayTexture();
                }
            }
        }

        /// <summary>
        /// The single spinner value fills both components of the offset vector. For example, 0.5
        /// gives (0.5, 0.5). The minimum of 0.01 keeps it above zero.
        /// </summary>
        private void MedianOffsetNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ((MedianEffectWrapper)EffectRenderer.Instance.Effects["Median"]).Offset
                = new Vector2((float)MedianOffsetNumericUpDown.Value);

            if (EffectRenderer.Instance.CurrentEffect.GetName() == "Median")
            { EffectRenderer.Instance.UpdateDisplayTexture(); }
        }

        /// <summary>
        /// Intensity ranges −255 to 255 with two decimals and is cast to float for the wrapper.
        /// </summary>
        private void SobelIntensityNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ((SobelEffectWrapper)EffectRenderer.Instance.Effects["Sobel"]).Intensity
                = (float)SobelIntensityNumericUpDown.Value;

            if (EffectRenderer.Instance.CurrentEffect.GetName() == "Sobel")
            { EffectRenderer.Instance.UpdateDisplayTexture(); }
        }

        /// <summary>
        /// Choice 1 is "To normal map" and choice 0 is "To edge difference"; each re-renders only
        /// while Sobel is the current effect.
        /// </summary>
        private void SobelToNormalRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (SobelToNormalRadioButton.Checked)
            {
                ((SobelEffectWrapper)EffectRenderer.Instance.Effects["Sobel"]).TechniqueChoice = 1;

                if (EffectRenderer.Instance.CurrentEffect.GetName() == "Sobel")
                {
                    EffectRenderer.Instance.UpdateDisplayTexture();
                }
            }
        }

        private void SobelEdgeDiffRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (SobelEdgeDiffRadioButton.Checked)
            {
                ((SobelEffectWrapper)EffectRenderer.Instance.Effects["Sobel"]).TechniqueChoice = 0;

                if (EffectRenderer.Instance.CurrentEffect.GetName() == "Sobel")
                {
                    EffectRenderer.Instance.UpdateDisplayTexture();
                }
            }
        }

        /// <summary>
        /// The three HSV shifts each range −1 to 1 in steps of 0.01 and are stored independently on
        /// the same wrapper.
        /// </summary>
        private void HueShiftNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ((HSVEffectWrapper)EffectRenderer.Instance.Effects["HSV"]).HueShift
                = (float)HueShiftNumericUpDown.Value;

            if (EffectRenderer.Instance.CurrentEffect.GetName() == "HSV")
            { EffectRenderer.Instance.UpdateDisplayTexture(); }
        }

        private void SaturationShiftNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ((HSVEffectWrapper)EffectRenderer.Instance.Effects["HSV"]).SaturationShift
                = (float)SaturationShiftNumericUpDown.Value;

            if (EffectRenderer.Instance.CurrentEffect.GetName() == "HSV")
            { EffectRenderer.Instance.UpdateDisplayTexture(); }
        }

        private void ValueShiftNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ((HSVEffectWrapper)EffectRenderer.Instance.Effects["HSV"]).ValueShift
                = (float)ValueShiftNumericUpDown.Value;

            if (EffectRenderer.Instance.CurrentEffect.GetName() == "HSV")
            { EffectRenderer.Instance.UpdateDisplayTexture(); }
        }
    }
}
