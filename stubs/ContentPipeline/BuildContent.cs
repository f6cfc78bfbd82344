// Stand-in for the XNA content pipeline, which does not exist on this machine: this MSBuild task
// takes the place of its build task, importers and processors. It writes each asset as a small
// text .xnb file (the format the XNA stand-in's ContentManager reads) instead of XNA's binary one.
// It implements ITask directly against Microsoft.Build.Framework 4.0.0.0, so that both dotnet
// msbuild and Mono's old Microsoft.Build (used by HeightMaker's ContentBuilder) can run it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Build.Framework;

namespace ContentPipeline
{
    /// <summary>
    /// An asset that cannot be imported; Line is 0 when the problem is not on one line.
    /// </summary>
    class ImportException : Exception
    {
        public int Line;

        public ImportException(string message, int line = 0) : base(message)
        {
            Line = line;
        }
    }

    /// <summary>
    /// Builds every Content item into OutputDir/Name.xnb. Item metadata: Name (asset name, / or \
    /// between folders; default the file name without extension), Importer (optional; chosen by
    /// the file's extension when empty) and Processor (accepted but unused: each importer makes its
    /// one kind of asset).
    /// </summary>
    public class BuildContent : ITask
    {
        public IBuildEngine BuildEngine { get; set; }
        public ITaskHost HostObject { get; set; }

        [Required]
        public ITaskItem[] Content { get; set; }

        [Required]
        public string OutputDir { get; set; }

        public bool Execute()
        {
            bool success = true;
            foreach (ITaskItem item in Content)
            {
                string file = item.GetMetadata("FullPath");
                if (string.IsNullOrEmpty(file))
                {
                    file = Path.GetFullPath(item.ItemSpec);
                }

                string name = item.GetMetadata("Name");
                if (string.IsNullOrEmpty(name))
                {
                    name = Path.GetFileNameWithoutExtension(item.ItemSpec);
                }
                name = name.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
                string output = Path.Combine(OutputDir, name + ".xnb");

                try
                {
                    string text = Import(file, item.GetMetadata("Importer"));
                    Directory.CreateDirectory(Path.GetDirectoryName(output));
                    File.WriteAllText(output, text, new UTF8Encoding(false));
                }
                catch (ImportException e)
                {
                    LogError(file, e.Line, "Cannot import " + file + (e.Line > 0 ? " (line " + e.Line + ")" : "") + ": " + e.Message);
                    success = false;
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is XmlException)
                {
                    LogError(file, 0, "Cannot import " + file + ": " + e.Message);
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Returns the built content for a file; the importer is named or chosen by extension.
        /// </summary>
        static string Import(string file, string importer)
        {
            if (string.IsNullOrEmpty(importer))
            {
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".obj": importer = "ObjImporter"; break;
                    case ".fx": importer = "EffectImporter"; break;
                    case ".spritefont": importer = "FontDescriptionImporter"; break;
                    default: throw new ImportException("no importer for the extension '" + Path.GetExtension(file) + "'");
                }
            }
            if (!File.Exists(file))
            {
                throw new ImportException("the file does not exist");
            }

            switch (importer)
            {
                case "ObjImporter":
                    return ObjImporter.Import(File.ReadAllLines(file));
                case "EffectImporter":
                    return EffectImporter.Import(File.ReadAllText(file));
                case "FontDescriptionImporter":
                    // Only checked to be an XML font description; the stand-in draws no text.
                    XmlDocument document = new XmlDocument();
                    document.Load(file);
                    return "XNB-STANDIN SpriteFont\n";
                default:
                    throw new ImportException("unknown importer '" + importer + "'");
            }
        }

        void LogError(string file, int line, string message)
        {
            BuildEngine.LogErrorEvent(new BuildErrorEventArgs(string.Empty, string.Empty, file, line, 0, 0, 0, message, string.Empty, "BuildContent"));
        }
    }
}
