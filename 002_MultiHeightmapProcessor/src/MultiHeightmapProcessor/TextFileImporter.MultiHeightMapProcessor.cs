/*
 * Reads a height map text file for the content pipeline and returns its lines plus one extra final
 * element holding the file's folder.
 */
using System;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Content.Pipeline;

namespace MultiHeightMapProcessor
{
    /// <summary>
    /// This class imports a text file which represents a height map that describes a terrain.
    /// </summary>
    [ContentImporter(".mhf", DisplayName = "Text Importer", DefaultProcessor = "MultiTerrainProcessor")]
    public class TextFileImporter : ContentImporter<String[]>
    {

        public override String[] Import(string filename, ContentImporterContext context)
        {
            String[] imported = File.ReadAllLines(filename);
            // One slot larger than the line count, so an empty file still yields a one-element
            // array.
            String[] importedFileContents = new String[imported.Count() +1];
            for (int i = 0; i < imported.Count(); i++)
            {
                importedFileContents[i] = imported[i];
            }
            // The last element is the folder with a trailing backslash, not a map line.
            importedFileContents[imported.Count()] = Path.GetDirectoryName(filename) + '\\';
            return importedFileContents;
        }
    }
}
