/*
 * Drives HeightMaker through its main form's named controls, on one Game1 and form shared by every
 * test in the collection, and checks what that does to the renderer's current model, camera and
 * back buffer. Each test instance first reloads the same tetrahedron, so numbers tied to the model
 * start from it. Field values, the camera and the output size carry over from earlier tests.
 * Values are set on the NumericUpDown, CheckBox, RadioButton and Button controls themselves, so
 * the form's own change and click handlers are what move the model and camera. One test runs the
 * game loop and expects closing a form to end it.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HeightMaker;
using Microsoft.Xna.Framework;
using Xunit;
using XnaColor = Microsoft.Xna.Framework.Color;
using XnaPoint = Microsoft.Xna.Framework.Point;

/// <summary>
/// Starts HeightMaker's Game1 once for all its tests, as Program.Main does before the loop runs.
/// </summary>
public class HeightMakerFixture
{
    /// <summary>
    /// Game's Initialize is protected, so this subclass calls it from its constructor; the MainForm
    /// it opens is what the Form field below picks up.
    /// </summary>
    public class StartedGame : Game1
    {
        public StartedGame() { Initialize(); }
    }

    /// <summary>
    /// Field initializers run in textual order, so the game is started before Form looks for its
    /// window; Single throws if no MainForm, or more than one, is open.
    /// </summary>
    public readonly StartedGame Game = new StartedGame();
    public readonly MainForm Form = Application.OpenForms.OfType<MainForm>().Single();

    /// <summary>
    /// Searches nested controls too; Single fails the test when the name is missing or matches more
    /// than one control.
    /// </summary>
    public T Control<T>(string name) where T : Control
    {
        return (T)Form.Controls.Find(name, true).Single();
    }

    /// <summary>
    /// A tetrahedron 4 wide (X), 3 high (Y) and 2 deep (Z); vertex 2 is the deepest, vertex 3 the top.
    /// </summary>
    public static string WriteModel(string text = "v 0 0 0\nv 4 0 0\nv 0 0 2\nv 0 3 0\nf 1 2 3\nf 1 2 4\nf 1 3 4\nf 2 3 4\n")
    {
        // A random file name in the temp folder keeps the models written by different tests apart.
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".obj");
        File.WriteAllText(path, text);
        return path;
    }
}

[CollectionDefinition("HeightMaker")]
public class HeightMakerCollection : ICollectionFixture<HeightMakerFixture> { }

[Collection("HeightMaker")]
public class HeightMakerTests
{
    private readonly HeightMakerFixture app;
    private ModelRenderer Renderer { get { return ModelRenderer.Instance; } }

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly loaded
    /// tetrahedron even though the form and game are shared.
    /// </summary>
    public HeightMakerTests(HeightMakerFixture app)
    {
        this.app = app;
        app.Form.LoadModelFile(HeightMakerFixture.WriteModel());
    }

    /// <summary>
    /// The fits scale the model's largest side to the output's smaller side.
    /// </summary>
    private int MinOutputSide()
    {
        // For example, a 400 by 300 output gives 300, and the model's 4-unit width then scales by
        // 300 / 4 * 0.99 = 74.25.
        XnaPoint size = Renderer.GetBackBufferSize();
        return System.Math.Min(size.X, size.Y);
    }

    private void SetField(string name, decimal value)
    {
        // Setting Value raises ValueChanged only when the number differs from the current one, and
        // a value outside the control's Minimum and Maximum throws.
        app.Control<NumericUpDown>(name).Value = value;
    }

    [Fact]
    public void Start_CreatesRendererAxisHelperAndMainForm()
    {
        Assert.NotNull(Renderer.Camera);
        Assert.True(Directory.Exists(Renderer.contentBuilder.OutputDirectory));
        Assert.NotNull(AxisHelper.Instance.displayTexture);
        Assert.True(app.Form.Visible);
    }

    [Fact]
    public void LoadModel_WrapsItWithExtremesAndHeightColours_FittedFromAbove()
    {
        string path = HeightMakerFixture.WriteModel();
        app.Form.LoadModelFile(path);

        ModelWrapper model = Renderer.CurrentModel;
        Assert.Equal(Path.GetFileNameWithoutExtension(path), model.Name);
        // The four OBJ vertices are kept once each.
        Assert.Equal(4, model.vertices.Count);
        Assert.Equal(new Vector3(0, 0, 0), model.ExtremeMin);
        Assert.Equal(new Vector3(4, 3, 2), model.ExtremeMax);
        // Colours follow Y here: vertex 0 at Y 0 is black and vertex 3 at Y 3 is white.
        Assert.Equal(XnaColor.Black, model.colors[0]);
        Assert.Equal(XnaColor.White, model.colors[3]);
        // Four triangular faces give 4 * 3 = 12 corners, each with its own VertexPositionColor.
        Assert.Equal(12, model.vertexPositionColors.Length);
        // The largest side is X at 4 units, so the scale is the smaller output side over 4, less
        // one percent.
        Assert.Equal(MinOutputSide() / 4f * 0.99f, model.scale.X, 3);
    }

    [Fact]
    public void LoadModel_ReadsSixteenBitIndicesAbove32767()
    {
        // 32768 copies of the origin push the next two vertices to zero-based indices 32768 and
        // 32769, just past the largest signed 16-bit value.
        string vertices = string.Concat(Enumerable.Repeat("v 0 0 0\n", 32768));
        app.Form.LoadModelFile(HeightMakerFixture.WriteModel(vertices + "v 4 0 0\nv 0 3 0\nf 1 32769 32770\n"));

        // Corner 2 of the only face is OBJ vertex 32770 at (0, 3, 0), white as the highest point;
        // the check passes only if its index is not read as a negative short.
        Assert.Equal(new Vector3(0, 3, 0), Renderer.CurrentModel.vertexPositionColors[2].Position);
        Assert.Equal(XnaColor.White, Renderer.CurrentModel.vertexPositionColors[2].Color);
    }

    [Fact]
    public void ContentBuilder_FileThatDoesNotImport_GivesErrorsNamingIt()
    {
        // The face names vertices 2 and 3, which this file never defines.
        string path = HeightMakerFixture.WriteModel("v 0 0 0\nf 1 2 3\n");
        ContentBuilder builder = new ContentBuilder();
        builder.Add(path, "Model", null, "ModelProcessor");

        string errors = builder.Build();

        Assert.Contains(Path.GetFileName(path), errors);
    }

    [Fact]
    public void EditModelFields_MoveTheWorldMatrix()
    {
        SetField("PositionXNumericUpDown", 12);
        SetField("ScaleYNumericUpDown", 2);
        // At 90 degrees about Y, XNA's rotation sends the X axis to -Z, which the unit X check
        // below relies on.
        SetField("RotationYNumericUpDown", 90);

        Matrix world = Renderer.CurrentModel.worldMatrix;
        Assert.Equal(12, world.Translation.X, 3);
        Vector3 unitX = Vector3.Transform(Vector3.UnitX, world) - world.Translation;
        // Unit X comes out as (0, 0, -ScaleX): the model's X scale, turned onto -Z.
        Assert.Equal(-Renderer.CurrentModel.ScaleX, unitX.Z, 2);
        // A Y rotation leaves Y alone, so the Y axis is stretched by exactly the scale of 2.
        Assert.Equal(2, Vector3.Transform(Vector3.UnitY, world).Y - world.Translation.Y, 3);
    }

    [Fact]
    public void EditCameraFields_MoveTheView_AndSwitchProjection()
    {
        app.Control<CheckBox>("IsArcBallCameraCheckBox").Checked = false;
        SetField("CameraPositionXNumericUpDown", 5);
        SetField("CameraRotationXNumericUpDown", 0);
        // A view matrix maps the eye to the origin, so the camera position must transform to about
        // zero.
        Assert.True(Vector3.Transform(Renderer.Camera.cameraPosition, Renderer.Camera.viewMatrix).Length() < 0.001f);

        // Arcball: the eye circles the look-at point, which lies straight ahead of it.
        app.Control<CheckBox>("IsArcBallCameraCheckBox").Checked = true;
        SetField("CameraRadiusNumericUpDown", 300);
        Vector3 lookAt = Vector3.Transform(Renderer.Camera.cameraLookAt, Renderer.Camera.viewMatrix);
        Assert.Equal(0, lookAt.X, 3);
        // XNA's view space looks down -Z, so a look-at point straight ahead at radius 300 lands at
        // Z -300 with X 0.
        Assert.Equal(-300, lookAt.Z, 3);
        app.Control<CheckBox>("IsArcBallCameraCheckBox").Checked = false;

        app.Control<RadioButton>("PerspectiveRadioButton").Checked = true;
        // XNA's perspective matrices have M44 0 and its orthographic ones 1, which tells which
        // projection is in use.
        Assert.Equal(0, Renderer.Camera.projectionMatrix.M44);
        app.Control<RadioButton>("OrthographicRadioButton").Checked = true;
        Assert.Equal(1, Renderer.Camera.projectionMatrix.M44);
    }

    [Fact]
    public void Fits_PutTheWholeModelInFrontOfTheCamera()
    {
        app.Control<Button>("FitFromAboveButton").PerformClick();
        // The camera sits 20 above the scaled top at Y 3, and centring the 4-wide model puts its X
        // at -2 * scale; with scale 74.25 that is Y 242.75 and X -148.5.
        float scale = MinOutputSide() / 4f * 0.99f;
        Assert.Equal(3 * scale + 20, Renderer.Camera.cameraPosition.Y, 2);
        Assert.Equal(-2 * scale, Renderer.CurrentModel.position.X, 2);
        // The fit also writes the camera height back into its field.
        Assert.Equal((double)(3 * scale + 20), (double)app.Control<NumericUpDown>("CameraPositionYNumericUpDown").Value, 2);

        foreach (string fit in new[] { "FitFrontButton", "FitAnyAngleButton" })
        {
            // Each fit starts from a camera turned by -30 degrees and moved to Z -5000, so it has
            // to place the camera itself.
            SetField("CameraRotationXNumericUpDown", -30);
            SetField("CameraPositionZNumericUpDown", -5000);
            app.Control<Button>(fit).PerformClick();
            foreach (Vector3 vertex in Renderer.CurrentModel.vertices)
            {
                Vector3 seen = Vector3.Transform(Vector3.Transform(vertex, Renderer.CurrentModel.worldMatrix), Renderer.Camera.viewMatrix);
                // The camera looks down -Z in view space, so negative Z means in front of it.
                Assert.True(seen.Z < 0, fit + " leaves a vertex behind the camera");
            }
        }
    }

    [Fact]
    public void HeightColouring_ByCameraDepthOrByY()
    {
        // Looking along -Z, the deepest vertex is the nearest to the camera.
        SetField("CameraRotationXNumericUpDown", 0);
        app.Control<Button>("HeightColoringCameraAngleButton").PerformClick();
        Assert.Equal(XnaColor.White, Renderer.CurrentModel.colors[2]);
        // Vertex 3 shares Z 0 with vertices 0 and 1, so it is among the farthest and black.
        Assert.Equal(XnaColor.Black, Renderer.CurrentModel.colors[3]);
        // The per-corner vertex data is recoloured too; corner 2 of the first face is vertex 2.
        Assert.Equal(XnaColor.White, Renderer.CurrentModel.vertexPositionColors[2].Color);

        app.Control<Button>("HeightColoringYupButton").PerformClick();
        // By Y, the top vertex 3 is white and vertex 2, at Y 0, is black.
        Assert.Equal(XnaColor.White, Renderer.CurrentModel.colors[3]);
        Assert.Equal(XnaColor.Black, Renderer.CurrentModel.colors[2]);
    }

    [Fact]
    public void OutputSize_FromFieldsOrFromATexture()
    {
        SetField("OutputWidthNumericUpDown", 300);
        SetField("OutputHeightNumericUpDown", 200);
        app.Control<Button>("SetOutputSizeButton").PerformClick();
        Assert.Equal(new XnaPoint(300, 200), Renderer.GetBackBufferSize());
        // The rendered image follows the back buffer size, here 200 high.
        Assert.Equal(200, Renderer.RenderModel(Renderer.CurrentModel, null).Height);

        string texture = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
        new Bitmap(64, 32).Save(texture, ImageFormat.Png);
        // Loading a texture takes its size as the output size and writes it back into the fields.
        app.Form.LoadOutputSizeTexture(texture);
        Assert.Equal(new XnaPoint(64, 32), Renderer.GetBackBufferSize());
        Assert.Equal(64, Renderer.RenderModel(Renderer.CurrentModel, null).Width);
        Assert.Equal(32m, app.Control<NumericUpDown>("OutputHeightNumericUpDown").Value);
    }

    [Fact]
    public void SaveHeightMap_WritesPngOfOutputSize_NumbersASecond_AndKeepsDottedFolders()
    {
        SetField("OutputWidthNumericUpDown", 40);
        SetField("OutputHeightNumericUpDown", 30);
        app.Control<Button>("SetOutputSizeButton").PerformClick();
        // A folder that does not exist yet and has a dot in its name, so saving has to create it
        // and must not take the dot for an extension.
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "my.maps");

        // A name without extension, as a save dialog may give, is numbered when its ".png" name
        // is taken, and stays in the dotted folder.
        app.Form.SaveHeightMap(Path.Combine(folder, "height.png"));
        app.Form.SaveHeightMap(Path.Combine(folder, "height"));

        string[] files = Directory.GetFiles(folder).Select(Path.GetFileName).ToArray();
        Assert.Equal(2, files.Length);
        Assert.Contains("height.png", files);
        // The second file is height followed by digits and ".png".
        Assert.Single(files, f => System.Text.RegularExpressions.Regex.IsMatch(f, @"^height\d+\.png$"));
        using (Image image = Image.FromFile(Path.Combine(folder, "height.png")))
        {
            Assert.Equal(new Size(40, 30), image.Size);
        }
    }

    [Fact]
    public void ClosingMainForm_EndsTheGame()
    {
        // A fresh MainForm on the shared game; RunUntilClosed gives true only when closing it
        // makes Run return on its own.
        MainForm form = new MainForm(app.Game);
        form.Show();
        Assert.True(GameRunner.RunUntilClosed(app.Game, form));
    }
}
