// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework.Content): XNA has no build that runs
// under Mono on Linux, so this plain replacement holds only the members the two programs call.
// It loads what the stand-in content pipeline builds: a UTF-8 text file per asset, one record a
// line, whose first line is "XNB-STANDIN <Model|Effect|SpriteFont>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    /// <summary>
    /// Loads each asset by name from RootDirectory and caches it under that name with backslashes
    /// turned to slashes, so "a\b" and "a/b" share one entry. The second word of the header picks
    /// the reader for a model or an effect. Any malformed record, unknown content type or bad
    /// number ends in a ContentLoadException.
    /// </summary>
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message)
            : base(message)
        {
        }

        public ContentLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class ContentManager
    {
        private const string Magic = "XNB-STANDIN";

        private readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        /// <summary>
        /// A relative rootDirectory is relative to the application's base directory.
        /// </summary>
        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            if (serviceProvider == null)
                throw new ArgumentNullException("serviceProvider");
            if (rootDirectory == null)
                throw new ArgumentNullException("rootDirectory");
            // The provider is only stored and never asked for a service here, whereas XNA's
            // content manager asks it for the graphics device service when it loads graphics
            // content.
            ServiceProvider = serviceProvider;
            RootDirectory = rootDirectory;
        }

        public IServiceProvider ServiceProvider { get; }
        public string RootDirectory { get; set; }

        /// <summary>
        /// Loads RootDirectory/assetName.xnb ('\' or '/' between folders), or returns the asset
        /// already loaded under that name since the last Unload.
        /// </summary>
        public T Load<T>(string assetName)
        {
            if (string.IsNullOrEmpty(assetName))
                throw new ArgumentNullException("assetName");
            string key = assetName.Replace('\\', '/');
            object asset;
            if (!loaded.TryGetValue(key, out asset))
            {
                asset = ReadAsset(assetName, key);
                loaded[key] = asset;
            }
            if (!(asset is T))
            {
                throw new ContentLoadException(string.Format("Error loading \"{0}\". File contains {1} but trying to load as {2}.",
                    assetName, asset.GetType().Name, typeof(T).Name));
            }
            return (T)asset;
        }

        /// <summary>
        /// This only forgets the cached assets, unlike XNA, whose Unload also disposes each loaded
        /// asset that is IDisposable.
        /// </summary>
        public void Unload()
        {
            loaded.Clear();
        }

        private object ReadAsset(string assetName, string key)
        {
            string root = RootDirectory.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar);
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, root, key.Replace('/', Path.DirectorySeparatorChar)) + ".xnb";
            if (!File.Exists(path))
            {
                throw new ContentLoadException(string.Format("Error loading \"{0}\". File not found: {1}", assetName, path),
                    new FileNotFoundException("File not found.", path));
            }

            List<string[]> records = File.ReadAllLines(path, Encoding.UTF8)
                .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .ToList();
            string[] header = records.Count > 0 ? records[0] : new string[0];
            if (header.Length != 2 || header[0] != Magic)
                throw Invalid(assetName, "it is not a built content file");

            List<string[]> body = records.Skip(1).Where(fields => fields.Length > 0).ToList();
            switch (header[1])
            {
                case "Model":
                    return ReadModel(assetName, body);
                case "Effect":
                    return ReadEffect(assetName, body);
                case "SpriteFont":
                    // No glyph data is read: the font is built empty from the header alone,
                    // whereas XNA reads the font's glyphs and metrics from the file.
                    return new SpriteFont();
                default:
                    throw Invalid(assetName, "unknown content type " + header[1]);
            }
        }

        /// <summary>
        /// "v x y z" per vertex and "t a b c" per triangle become one bone, one mesh and one part
        /// with VertexPositionNormalTexture vertices and 16-bit indices.
        /// </summary>
        private static Model ReadModel(string assetName, List<string[]> records)
        {
            List<VertexPositionNormalTexture> vertices = new List<VertexPositionNormalTexture>();
            List<int> indices = new List<int>();
            foreach (string[] fields in records)
            {
                if (fields[0] == "v" && fields.Length == 4)
                {
                    VertexPositionNormalTexture vertex = new VertexPositionNormalTexture();
                    vertex.Position = new Vector3(ParseFloat(assetName, fields[1]), ParseFloat(assetName, fields[2]), ParseFloat(assetName, fields[3]));
                    vertices.Add(vertex);
                }
                else if (fields[0] == "t" && fields.Length == 4)
                {
                    for (int i = 1; i < 4; i++)
                        indices.Add(ParseInt(assetName, fields[i]));
                }
                else
                {
                    throw Invalid(assetName, "unexpected record \"" + string.Join(" ", fields) + "\"");
                }
            }
            if (indices.Any(index => index >= vertices.Count || index >= 65536))
                throw Invalid(assetName, "a triangle refers to a vertex that does not exist");

            VertexBuffer vertexBuffer = new VertexBuffer(null, typeof(VertexPositionNormalTexture), vertices.Count, BufferUsage.WriteOnly);
            vertexBuffer.SetData(vertices.ToArray());
            IndexBuffer indexBuffer = new IndexBuffer(indices.Select(index => (short)index).ToArray());

            ModelBone root = new ModelBone(0, Matrix.Identity, null);
            ModelMeshPart part = new ModelMeshPart(vertexBuffer, indexBuffer, vertices.Count, indices.Count / 3);
            ModelMesh mesh = new ModelMesh(root, new[] { part }, new Effect[] { new BasicEffect(null) });
            return new Model(new[] { root }, new[] { mesh });
        }

        /// <summary>
        /// "parameter name elementCount", "technique name" and "pass name" (of the technique
        /// before it) become an effect that declares them.
        /// </summary>
        private static Effect ReadEffect(string assetName, List<string[]> records)
        {
            List<EffectParameter> parameters = new List<EffectParameter>();
            List<string> techniqueNames = new List<string>();
            List<int> passCounts = new List<int>();
            foreach (string[] fields in records)
            {
                if (fields[0] == "parameter" && fields.Length == 3)
                {
                    int elementCount = ParseInt(assetName, fields[2]);
                    parameters.Add(new EffectParameter(fields[1], elementCount));
                }
                else if (fields[0] == "technique" && fields.Length == 2)
                {
                    techniqueNames.Add(fields[1]);
                    passCounts.Add(0);
                }
                else if (fields[0] == "pass" && fields.Length == 2 && passCounts.Count > 0)
                {
                    passCounts[passCounts.Count - 1]++;
                }
                else
                {
                    throw Invalid(assetName, "unexpected record \"" + string.Join(" ", fields) + "\"");
                }
            }
            return new Effect(parameters, techniqueNames.Select((name, i) => new EffectTechnique(name, passCounts[i])));
        }

        private static float ParseFloat(string assetName, string text)
        {
            float value;
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw Invalid(assetName, "\"" + text + "\" is not a number");
            return value;
        }

        private static int ParseInt(string assetName, string text)
        {
            int value;
            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value))
                throw Invalid(assetName, "\"" + text + "\" is not a count or index");
            return value;
        }

        private static ContentLoadException Invalid(string assetName, string reason)
        {
            return new ContentLoadException(string.Format("Error loading \"{0}\": {1}.", assetName, reason));
        }
    }
}
