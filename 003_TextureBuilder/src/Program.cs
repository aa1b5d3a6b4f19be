/*
 * Command-line tool that joins its arguments, splits them on "*" into a project content directory
 * followed by image paths, and queues each image with ContentBuilder under the name TextureN using
 * "TextureProcessor". It then builds, and only if the build returns no error text copies each
 * TextureN.xnb from the builder's output directory into the content directory; otherwise it prints
 * the error.
 */
using System;
using System.IO;
namespace TextureBuilder
{
    class Program
    {        
        static ContentBuilder contentBuilder;

        static void Main(string[] args)
        {
            string check = string.Concat(args);

            //Split up our arguments
            if (check.Contains("*")) {
                args = check.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
            }
            else {
                Console.WriteLine("Usage:");
                Console.WriteLine("ProjectContentDirectory*res1*res2...");
                Console.WriteLine("Ex. C:/*glue.bmp*flood.bmp");
                Console.Write("Press Any Key.");
                Console.ReadKey();
                return;
            }

            //Build our textures
            if (args.Length>1)
            {
                Console.Write("Building Textures");
                contentBuilder = new ContentBuilder();
                contentBuilder.Clear();
                for (int i = 1; i < args.Length; i++)
                {
                    Console.Write('.');
                    // The asset number equals the argument index (flood.bmp above becomes
                    // Texture2), which lets the copy loop rebuild each output name.
                    contentBuilder.Add(args[i], "Texture" + i, null, "TextureProcessor");
                }
                Console.WriteLine(" Finished!");
            }
            else
            {
                Console.WriteLine("No Arguments to Process.");
                Console.WriteLine("");
                Console.Write("Press Any Key.");
                Console.ReadKey();
                return;
            }
            
            string buildError = contentBuilder.Build();

            // A null or empty result is treated as success.
            if (string.IsNullOrEmpty(buildError)) {

                //Install our textures in our project
                for (int i = 1; i < args.Length; i++) {
                    // A texture left by an earlier run is replaced.
                    File.Copy(
                        contentBuilder.OutputDirectory + "/Texture" + i + ".xnb",
                        args[0] + "/Texture" + i + ".xnb",
                        true
                    );
                }

            } else {
                Console.WriteLine( buildError );
                // Pauses so the error stays visible before the console closes.
                Console.ReadKey();
            }
        }
    }
}
