/*
 * Drives NormalMaker through its ControlWindow's named controls, on one Game1 shared by every test
 * in the collection, and checks what the EffectRenderer and its effect wrappers hold afterwards.
 * Tests load small generated images, pick effects through the combo box, set parameters through
 * NumericUpDown fields, click buttons and toggle check boxes. They then compare textures by
 * reference or by size. The loaded texture, the chosen effect and the wrappers' parameter values
 * are shared between tests, which is why the blur radius is set back after use. Saving goes
 * through RuntimeTextureLoader into fresh temp folders.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;
using NormalMaker;
using Xunit;

/// <summary>
/// Starts NormalMaker's Game1 once for all its tests: its LoadEffects may run only once a process.
/// </summary>
public class NormalMakerFixture
{
    /// <summary>
    /// Game's Initialize is protected, so it is called from this subclass's constructor; the
    /// ControlWindow it opens is what the Window field picks up.
    /// </summary>
    public class StartedGame : Game1
    {
        public StartedGame() { Initialize(); }
    }

    public readonly StartedGame Game = new StartedGame();
    public readonly ControlWindow Window = Application.OpenForms.OfType<ControlWindow>().Single();

    public T Control<T>(string name) where T : Control
    {
        return (T)Window.Controls.Find(name, true).Single();
    }
}

[CollectionDefinition("NormalMaker")]
public class NormalMakerCollection : ICollectionFixture<NormalMakerFixture> { }

[Collection("NormalMaker")]
public class NormalMakerTests
{
    private readonly NormalMakerFixture app;
    private EffectRenderer Renderer { get { return EffectRenderer.Instance; } }

    /// <summary>
    /// Nothing is reset per test: the loaded texture and the chosen effect stay as an earlier test
    /// left them.
    /// </summary>
    public NormalMakerTests(NormalMakerFixture app)
    {
        this.app = app;
    }

    private static string WriteImage(int width, int height, ImageFormat format)
    {
        // The extension is the format's name in lower case, such as ".png" or ".jpeg"; the random
        // name keeps the files of different tests apart.
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + "." + format.ToString().ToLowerInvariant());
        using (Bitmap bitmap = new Bitmap(width, height))
        {
            // One red pixel on an otherwise blank bitmap keeps the image from being uniform.
            bitmap.SetPixel(1, 1, System.Drawing.Color.Red);
            bitmap.Save(path, format);
        }
        return path;
    }

    private void ChooseEffect(string key)
    {
        ComboBox combo = app.Control<ComboBox>("EffectsComboBox");
        // Relies on the combo box listing effects in the order of the Effects keys; setting
        // SelectedIndex raises the selection event only when the index changes.
        combo.SelectedIndex = Renderer.Effects.Keys.ToList().IndexOf(key);
    }

    [Fact]
    public void Start_LoadsEveryEffectAndListsItInTheControlWindow()
    {
        string[] keys = { "Grayscale", "NormalFromHeight", "Invert", "GaussianBlur", "Gamma", "Median", "Sobel", "HSV" };
        // The comparison is ordered, which is the order ChooseEffect relies on.
        Assert.Equal(keys, Renderer.Effects.Keys.ToArray());
        Assert.NotNull(Renderer.emptyEffect);
        Assert.Equal(keys.Length, app.Control<ComboBox>("EffectsComboBox").Items.Count);
        Assert.NotNull(Renderer.CurrentEffect);
    }

    [Fact]
    public void EveryEffectAppliesWithEveryTechniqueItPicks()
    {
        app.Window.LoadTexture(WriteImage(20, 10, ImageFormat.Png));

        foreach (IEffectWrapper wrapper in Renderer.Effects.Values)
        {
            Texture2D result = wrapper.ApplyEffectOnTexture(Renderer.OriginalTexture);
            // Each effect keeps the source width of 20.
            Assert.Equal(20, result.Width);
        }

        MedianEffectWrapper median = (MedianEffectWrapper)Renderer.Effects["Median"];
        SobelEffectWrapper sobel = (SobelEffectWrapper)Renderer.Effects["Sobel"];
        GrayScaleEffectWrapper gray = (GrayScaleEffectWrapper)Renderer.Effects["Grayscale"];
        GaussianBlurEffectWrapper blur = (GaussianBlurEffectWrapper)Renderer.Effects["GaussianBlur"];
        foreach (int choice in new[] { 0, 1 })
        {
            // Choice 1 runs last, so the asserts below check the techniques it selects.
            median.TechniqueChoice = sobel.TechniqueChoice = gray.GrayChoice = choice;
            median.ApplyEffectOnTexture(Renderer.OriginalTexture);
            sobel.ApplyEffectOnTexture(Renderer.OriginalTexture);
            gray.ApplyEffectOnTexture(Renderer.OriginalTexture);
        }
        Assert.Same(median.customEffect.Techniques["Median3TechniqueColorCaring"], median.customEffect.CurrentTechnique);
        Assert.Same(sobel.customEffect.Techniques["SobelToNormal"], sobel.customEffect.CurrentTechnique);

        // A non-zero radius fills every tap of the blur's weight and offset arrays.
        blur.BlurRadius = 3;
        blur.ApplyEffectOnTexture(Renderer.OriginalTexture);
        // Set back so later tests on the shared wrapper do not run with radius 3.
        blur.BlurRadius = 0;
    }

    [Fact]
    public void LoadTexture_SizesRenderTargetsAndShowsTheImage()
    {
        // A JPEG is loaded here, not only PNGs.
        app.Window.LoadTexture(WriteImage(24, 16, ImageFormat.Jpeg));

        Assert.Equal(24, Renderer.OriginalTexture.Width);
        // The render targets take the image's size, 24 by 16.
        Assert.Equal(new Microsoft.Xna.Framework.Point(24, 16), Renderer._currentRenderTargetSize);
        Assert.Equal(16, Renderer._primaryRenderTarget.Height);
        // Right after a load, the working texture is the original object itself.
        Assert.Same(Renderer.OriginalTexture, Renderer.WorkingTexture);
        Assert.NotNull(Renderer.DisplayTexture);
    }

    [Fact]
    public void ChooseEffect_SetsCurrentEffectAndBringsItsTabForward()
    {
        app.Window.LoadTexture(WriteImage(8, 8, ImageFormat.Png));

        ChooseEffect("HSV");
        Assert.Equal("HSV", Renderer.CurrentEffect.GetName());
        Assert.Equal("HSV", app.Control<TabControl>("EffectParametersTab").SelectedTab.Name);

        ChooseEffect("Sobel");
        Assert.Equal("Sobel", app.Control<TabControl>("EffectParametersTab").SelectedTab.Name);
    }

    [Fact]
    public void SetParameter_StoresItInTheWrapper_AndNormalIntensityIsClamped()
    {
        ChooseEffect("HSV");
        app.Control<NumericUpDown>("HueShiftNumericUpDown").Value = 0.25m;
        app.Control<NumericUpDown>("SaturationShiftNumericUpDown").Value = -0.5m;
        HSVEffectWrapper hsv = (HSVEffectWrapper)Renderer.Effects["HSV"];
        Assert.Equal(0.25f, hsv.HueShift);
        Assert.Equal(-0.5f, hsv.SaturationShift);

        app.Control<NumericUpDown>("MedianOffsetNumericUpDown").Value = 2m;
        // The median offset field feeds the Y of the wrapper's Offset vector.
        Assert.Equal(2f, ((MedianEffectWrapper)Renderer.Effects["Median"]).Offset.Y);

        NormalFromHeightEffectWrapper normal = (NormalFromHeightEffectWrapper)Renderer.Effects["NormalFromHeight"];
        // The setter clamps to -255..255: 300 stores 255 and -300 stores -255.
        normal.NormalIntensity = 300;
        Assert.Equal(255f, normal.NormalIntensity);
        normal.NormalIntensity = -300;
        Assert.Equal(-255f, normal.NormalIntensity);
        app.Control<NumericUpDown>("NormalIntensityNumericUpDown").Value = 12m;
        Assert.Equal(12f, normal.NormalIntensity);

        // Stepping gamma down to zero crosses over to the negative of the last value.
        app.Control<NumericUpDown>("GammaNumericUpDown").Value = 0.1m;
        app.Control<NumericUpDown>("GammaNumericUpDown").Value = 0m;
        Assert.Equal(-0.1f, ((GammaEffectWrapper)Renderer.Effects["Gamma"]).Gamma, 5);
    }

    [Fact]
    public void ApplyStacks_RestoreGoesBack_AndShowTogglesPickTheDrawnTexture()
    {
        app.Window.LoadTexture(WriteImage(8, 8, ImageFormat.Png));
        ChooseEffect("Invert");

        Texture2D display = Renderer.DisplayTexture;
        Texture2D loaded = Renderer.OriginalTexture;
        app.Control<Button>("ApplyEffectButton").PerformClick();
        // Applying makes the displayed result the new working texture, as the same object.
        Assert.Same(display, Renderer.WorkingTexture);

        // A cancelled load dialog keeps the loaded image as the original.
        app.Window.LoadTexture(null);
        Assert.Same(loaded, Renderer.OriginalTexture);

        app.Control<Button>("RestoreOriginalTextureButton").PerformClick();
        // Restoring points the working texture back at the original object.
        Assert.Same(Renderer.OriginalTexture, Renderer.WorkingTexture);

        CheckBox original = app.Control<CheckBox>("ShowOriginalCheckBox");
        CheckBox working = app.Control<CheckBox>("ShowWorkingCheckBox");
        original.Checked = true;
        Assert.Equal(DrawnTexture.Original, Renderer.DrawnChoiceTexture);
        working.Checked = true;
        // The two show boxes exclude each other: checking Working unchecks Original.
        Assert.False(original.Checked);
        Assert.Equal(DrawnTexture.Working, Renderer.DrawnChoiceTexture);
        working.Checked = false;
        // With neither box checked, the display texture is drawn.
        Assert.Equal(DrawnTexture.Display, Renderer.DrawnChoiceTexture);
    }

    [Fact]
    public void Save_WritesPngOfTheImageSize_AndNumbersASecondSave()
    {
        app.Window.LoadTexture(WriteImage(12, 6, ImageFormat.Png));
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string path = Path.Combine(folder, "result.png");

        RuntimeTextureLoader.SaveTextureAtSpecified(path, Renderer.DisplayTexture);
        // Another extension is saved as ".png", so it is numbered too.
        RuntimeTextureLoader.SaveTextureAtSpecified(Path.ChangeExtension(path, ".jpg"), Renderer.DisplayTexture);

        string[] files = Directory.GetFiles(folder).Select(Path.GetFileName).ToArray();
        Assert.Equal(2, files.Length);
        Assert.Contains("result.png", files);
        // The second file is result followed by digits and ".png".
        Assert.Matches(@"^result\d+\.png$", files.Single(f => f != "result.png"));
        using (Image image = Image.FromFile(path))
        {
            // The saved image keeps the 12 by 6 size of the loaded one.
            Assert.Equal(new Size(12, 6), image.Size);
        }
    }

    [Fact]
    public void ClosingTheControlWindow_EndsTheGame()
    {
        ControlWindow window = new ControlWindow(app.Game);
        window.Show();
        // True only when closing this window makes Run return on its own, not through the
        // ten-second guard.
        Assert.True(GameRunner.RunUntilClosed(app.Game, window));
    }
}
