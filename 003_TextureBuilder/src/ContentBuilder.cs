using System;
using System.IO;
using Microsoft.Build.Construction;
using Microsoft.Build.Evaluation;
using Microsoft.Build.Execution;
using Microsoft.Build.Framework;
using Microsoft.Build.Locator;

namespace TextureBuilder
{
    /// <summary>
    /// Builds content files into .xnb files through an in-memory MSBuild project in a temporary
    /// folder, whose Build target hands each item to BuildContentTask.
    /// </summary>
    public class ContentBuilder
    {
        private string buildDirectory;
        private ProjectRootElement projectRootElement;
        private ProjectItemGroupElement itemGroup;

        public ContentBuilder()
        {
            // MSBuild's assemblies come from the SDK, so they must be found before any method
            // that names their types is compiled.
            if (!MSBuildLocator.IsRegistered)
            {
                MSBuildLocator.RegisterDefaults();
            }
            CreateBuildProject();
        }

        /// <summary>
        /// The folder where each built item lands as its name plus .xnb.
        /// </summary>
        public string OutputDirectory
        {
            get { return Path.Combine(buildDirectory, "bin"); }
        }

        private void CreateBuildProject()
        {
            buildDirectory = Directory.CreateTempSubdirectory("TextureBuilder").FullName;
            projectRootElement = ProjectRootElement.Create();
            projectRootElement.AddUsingTask(typeof(BuildContentTask).FullName, typeof(BuildContentTask).Assembly.Location, null);
            ProjectTaskElement task = projectRootElement.AddTarget("Build").AddTask(typeof(BuildContentTask).FullName);
            task.SetParameter("Items", "@(Compile)");
            task.SetParameter("OutputDirectory", OutputDirectory);
            task.SetParameter("IntermediateDirectory", Path.Combine(buildDirectory, "obj"));
            itemGroup = projectRootElement.AddItemGroup();
        }

        public void Clear()
        {
            itemGroup.RemoveAllChildren();
        }

        /// <summary>
        /// Adds a file to build as name.xnb; a null importer is chosen by the file's extension.
        /// </summary>
        public void Add(string filename, string name, string importer, string processor)
        {
            ProjectItemElement item = itemGroup.AddItem("Compile", Path.GetFullPath(filename));
            item.AddMetadata("Name", name);
            item.AddMetadata("Importer", importer ?? "");
            item.AddMetadata("Processor", processor ?? "");
        }

        /// <summary>
        /// Builds every item; returns null when there is no error, else the errors, one a line.
        /// </summary>
        public string Build()
        {
            ErrorLogger logger = new ErrorLogger();
            BuildParameters parameters = new BuildParameters(ProjectCollection.GlobalProjectCollection)
            {
                Loggers = new ILogger[] { logger }
            };
            BuildManager.DefaultBuildManager.Build(parameters,
                new BuildRequestData(new ProjectInstance(projectRootElement), new[] { "Build" }));
            return logger.Errors.Count == 0 ? null : string.Join(Environment.NewLine, logger.Errors);
        }
    }
}
