/*
 * A content pipeline importer for .mhf text files reads every line and adds the file's folder as
 * one last entry, then hands the result to MultiTerrainProcessor by default.
 */
using System;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;

namespace MultiHeightmapProcessor
{
    [ContentImporter(".mhf", DisplayName = "Text Importer", DefaultProcessor = "MultiTerrainProcessor")]
    public class TextFileImporter : ContentImporter<string[]>
    {
        
        public override string[] Import(string filename, ContentImporterContext context)
        {
            string[] lines = File.ReadAllLines(filename);
            // One extra slot holds the folder, so a 3-line file yields 4 entries, and the last
            // entry is the directory path ending in a backslash.
            string[] linesAndFolder = new string[lines.Count() + 1];

            //copy contents
            for (int i = 0; i < lines.Count(); i++)
            {
                linesAndFolder[i] = lines[i];
            }
            linesAndFolder[lines.Count()] = Path.GetDirectoryName(filename) + "\\";
            return linesAndFolder;
        }
    }
}
