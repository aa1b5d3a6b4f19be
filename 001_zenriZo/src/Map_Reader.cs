/*
 * Reads a map (texture image names, terrain indices and multitextured terrain vertices) from
 * compiled content into a new FinalMapObject. A leading bool picks the source. When it is false,
 * all three arrays come straight from the content stream. When it is true, only the image names
 * come from the stream, and the indices and vertices are parsed from two files in the temp
 * directory. Each of those files starts with a 4-byte int giving its total length, header
 * included.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using MultiHeightmapProcessor;
using System.IO;

namespace zenriZo
{
    /// <summary>
    /// existingInstance is ignored, so every call returns a new object.
    /// </summary>
    public class Map_Reader : ContentTypeReader<FinalMapObject>
    {
        protected override FinalMapObject Read(ContentReader input, FinalMapObject existingInstance)
        {
            FinalMapObject retMap = new FinalMapObject();
            // The reads must follow the writer's order: flag first, then images.
            bool isbig = input.ReadObject<bool>();

            if (isbig)
            {
                System.Diagnostics.Debug.WriteLine("!--- Content is too big for Streaming Attempting to load from file ---");
                retMap.Images = input.ReadObject<string[]>();
                string tmpfilepath1 = Path.GetTempPath() + "RallyGameTmp1.tmp";
                string tmpfilepath2 = Path.GetTempPath() + "RallyGameTmp2.tmp";
                // The temp files must already exist, or ReadAllBytes throws.
                byte[] bytes = File.ReadAllBytes(tmpfilepath1);

                int amountInBytes = BitConverter.ToInt32(bytes, 0);

                // Example: a stored length of 404 gives 100 indices, and offset 400 fills element
                // 99.
                retMap.terrainIndices = new int[(amountInBytes - 4) / 4];
                for (int index = 4; index < amountInBytes; index += 4)
                {
                    retMap.terrainIndices[(index - 4) / 4] = BitConverter.ToInt32(bytes, index);
                }

                bytes = null;

                bytes = File.ReadAllBytes(tmpfilepath2);

                amountInBytes = BitConverter.ToInt32(bytes, 0);

                retMap.terrainVertices = new MultiTerrainProcessor.VertexMultitextured[(amountInBytes - 4) / MultiTerrainProcessor.VertexMultitextured.SizeInBytes];

                int sizeOfVert = MultiTerrainProcessor.VertexMultitextured.SizeInBytes;
                // Each vertex spans SizeInBytes bytes after the header; with 48-byte vertices,
                // offset 52 fills element 1.
                for (int index = 4; index < amountInBytes; index += sizeOfVert)
                {
                    // Each vertex's bytes are copied into a fresh buffer before it is rebuilt.
                    byte[] tmpBytes = new byte[sizeOfVert];
                    for (int j = 0; j < tmpBytes.Length; j++)
                    {
                        tmpBytes[j] = bytes[index + j];
                    }
                    retMap.terrainVertices[(index - 4) / sizeOfVert].CreateFromBytes(tmpBytes);
                }
                bytes = null;
            }
            else
            {
                // Same order as the file path: images, then indices, then vertices.
                retMap.Images = input.ReadObject<string[]>();
                retMap.terrainIndices = input.ReadObject<int[]>();
                retMap.terrainVertices = input.ReadObject<MultiTerrainProcessor.VertexMultitextured[]>();
            }
            
            return retMap;
        }
    }
}
