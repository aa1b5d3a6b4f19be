/*
 * Runs as an MSBuild task in which one PipelineManager, targeting DesktopGL, builds every item in
 * Items. Each output goes to OutputDirectory, named after the item's Name metadata plus .xnb, and
 * the item's Importer and Processor metadata are passed through. A failing item is logged and the
 * loop moves on, so one run reports every bad file. Execute returns false if any error was logged.
 */
using System;
using System.IO;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Microsoft.Xna.Framework.Content.Pipeline;
using MonoGame.Framework.Content.Pipeline.Builder;

namespace TextureBuilder
{
    /// <summary>
    /// ContentBuilder's MSBuild task: builds each item with MonoGame's PipelineManager into
    /// OutputDirectory, as its Name metadata plus .xnb, and logs each failure as an error.
    /// </summary>
    public class BuildContentTask : Task
    {
        public ITaskItem[] Items { get; set; }

        [Required]
        public string OutputDirectory { get; set; }

        [Required]
        public string IntermediateDirectory { get; set; }

        public override bool Execute()
        {
            // IntermediateDirectory serves as both the project folder and the intermediate folder.
            PipelineManager manager = new PipelineManager(IntermediateDirectory, OutputDirectory, IntermediateDirectory)
            {
                Platform = TargetPlatform.DesktopGL
            };
            foreach (ITaskItem item in Items)
            {
                try
                {
                    manager.BuildContent(item.ItemSpec, Path.Combine(OutputDirectory, item.GetMetadata("Name") + ".xnb"),
                        item.GetMetadata("Importer"), item.GetMetadata("Processor"));
                }
                catch (Exception e)
                {
                    Log.LogError(e.Message);
                }
            }
            return !Log.HasLoggedErrors;
        }
    }
}
