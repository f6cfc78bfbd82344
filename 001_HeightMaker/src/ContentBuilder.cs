using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Build.Construction;
using Microsoft.Build.Execution;
using Microsoft.Build.Framework;

namespace HeightMaker
{
    /// <summary>
    /// Builds content files at run time with MSBuild and the content pipeline targets that lie
    /// beside the program, into a temporary folder of this process that a ContentManager reads.
    /// </summary>
    class ContentBuilder
    {
        private string buildDirectory;
        private ProjectRootElement projectRootElement;
        private ProjectItemGroupElement itemGroup;
        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Built files land here, named after the Name given to Add.
        /// </summary>
        public string OutputDirectory
        {
            get { return Path.Combine(buildDirectory, "bin"); }
        }

        public ContentBuilder()
        {
            // One folder per process, so two running programs don't build into each other's output.
            buildDirectory = Path.Combine(Path.GetTempPath(), "HeightMakerContent", Process.GetCurrentProcess().Id.ToString());
            Directory.CreateDirectory(OutputDirectory);

            projectRootElement = ProjectRootElement.Create(Path.Combine(buildDirectory, "content.contentproj"));
            projectRootElement.AddImport(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ContentPipeline.targets"));
            // Set on the root element: a property set on a Project does not reach the instance built from it.
            projectRootElement.AddProperty("ContentOutputDir", OutputDirectory);
            itemGroup = projectRootElement.AddItemGroup();
        }

        /// <summary>
        /// Adds a file to build; an empty importer lets the pipeline choose one by the file's extension.
        /// </summary>
        public void Add(string filename, string name, string importer, string processor)
        {
            ProjectItemElement item = itemGroup.AddItem("XnaContent", filename);
            item.AddMetadata("Name", name);
            item.AddMetadata("Importer", importer ?? string.Empty);
            item.AddMetadata("Processor", processor ?? string.Empty);
        }

        public void Clear()
        {
            // A fresh item group: Mono's RemoveAllChildren changes the list it walks and throws.
            projectRootElement.RemoveChild(itemGroup);
            itemGroup = projectRootElement.AddItemGroup();
        }

        /// <summary>
        /// Returns null on success, else the build's errors, one a line.
        /// </summary>
        public string Build()
        {
            errorLogger.Errors.Clear();

            BuildParameters parameters = new BuildParameters();
            parameters.Loggers = new ILogger[] { errorLogger };
            // The build manager runs only the targets a request names.
            BuildRequestData request = new BuildRequestData(new ProjectInstance(projectRootElement), new string[] { "BuildContent" });
            BuildResult result = BuildManager.DefaultBuildManager.Build(parameters, request);

            if (result.OverallResult == BuildResultCode.Success)
            {
                return null;
            }
            return string.Join("\n", errorLogger.Errors.ToArray());
        }
    }
}
