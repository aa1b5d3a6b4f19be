/*
 * Turns an imported line list into a terrain mesh; the list holds the heightmap file, then the
 * texture names, with the folder last. The heightmap is built as a texture, each pixel becomes one
 * vertex whose height is its brightness, and each grid cell becomes two triangles. Vertex normals
 * come from neighboring heights, and four texture weights come from the height band. The resulting
 * FinalMapObject carries the texture names, a row-major vertex array and a 32-bit index list, all
 * in the VertexMultitextured layout that the writer copies as raw bytes.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;

namespace MultiHeightmapProcessor
{
    /// <summary>
    /// Turns the importer's lines (heightmap, texture names, folder) into a terrain with one vertex
    /// per heightmap pixel and two triangles per grid cell.
    /// </summary>
    [ContentProcessor(DisplayName = "Multi Terrain Processor")]
    public class MultiTerrainProcessor : ContentProcessor<string[], FinalMapObject>
    {
        /// <summary>
        /// Height of a white pixel; a black one lies at 0.
        /// </summary>
        public const float MaxHeight = 30f;

        public override FinalMapObject Process(string[] input, ContentProcessorContext context)
        {
            // The last line is the folder. Trailing backslashes are stripped before Path.Combine
            // joins it with the heightmap name in input[0].
            string folder = input[input.Length - 1].TrimEnd('\\');
            TextureContent heightmap = context.BuildAndLoadAsset<TextureContent, TextureContent>(
                new ExternalReference<TextureContent>(Path.Combine(folder, input[0])), new TextureImporter(), new TextureProcessor());
            PixelBitmapContent<Color> pixels = (PixelBitmapContent<Color>)heightmap.Faces[0][0];
            int width = pixels.Width;
            int length = pixels.Height;

            float HeightAt(int x, int y)
            {
                // Clamping makes out-of-range neighbors repeat the edge pixel, so border normals
                // need no special case. A gray of 51 averages to 51 and gives 51 / 255 * 30 = 6.
                Color c = pixels.GetPixel(Math.Clamp(x, 0, width - 1), Math.Clamp(y, 0, length - 1));
                return (c.R + c.G + c.B) / (3 * 255f) * MaxHeight;
            }

            // The weights are hats centred on four heights, so they sum to one everywhere.
            float Weight(float band, int texture)
            {
                return Math.Max(0f, 1f - Math.Abs(band - texture));
            }

            FinalMapObject map = new FinalMapObject();
            // Everything between the heightmap and the folder is a texture name, so a list holding
            // just those two gives an empty array.
            map.Images = input.Skip(1).Take(input.Length - 2).ToArray();
            map.terrainVertices = new VertexMultitextured[width * length];
            for (int y = 0; y < length; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    float height = HeightAt(x, y);
                    // Band maps height 0..30 onto 0..3. At height 15 it is 1.5, which gives
                    // weights (0, 0.5, 0.5, 0).
                    float band = height / MaxHeight * 3;
                    // Normals use central differences two units apart: flat ground gives (0, 2,
                    // 0), which normalizes to straight up, and ground rising toward +x gives a
                    // negative X.
                    map.terrainVertices[x + y * width] = new VertexMultitextured
                    {
                        Position = new Vector3(x, height, y),
                        Normal = Vector3.Normalize(new Vector3(HeightAt(x - 1, y) - HeightAt(x + 1, y), 2,
                            HeightAt(x, y - 1) - HeightAt(x, y + 1))),
                        TextureCoordinate = new Vector2((float)x / width, (float)y / length),
                        TexWeights = new Vector4(Weight(band, 0), Weight(band, 1), Weight(band, 2), Weight(band, 3))
                    };
                }
            }

            // There are six indices per cell over (width - 1) * (length - 1) cells, so a heightmap
            // one pixel wide or long yields no triangles.
            map.terrainIndices = new int[(width - 1) * (length - 1) * 6];
            int counter = 0;
            for (int y = 0; y < length - 1; y++)
            {
                for (int x = 0; x < width - 1; x++)
                {
                    int topLeft = x + y * width;
                    int lowerLeft = topLeft + width;
                    // With width 5, cell (0,0) gives 0, 6, 5 and 0, 1, 6: two triangles that share
                    // the diagonal from top-left to lower-right.
                    foreach (int index in new[] { topLeft, lowerLeft + 1, lowerLeft, topLeft, topLeft + 1, lowerLeft + 1 })
                    {
                        map.terrainIndices[counter++] = index;
                    }
                }
            }
            return map;
        }

        /// <summary>
        /// A terrain vertex: position, normal, texture coordinate, and one weight for each of up to
        /// four textures.
        /// </summary>
        public struct VertexMultitextured : IVertexType
        {
            public Vector3 Position;
            public Vector3 Normal;
            public Vector2 TextureCoordinate;
            public Vector4 TexWeights;

            /// <summary>
            /// Twelve floats make 48 bytes, which matches the declaration's last element at offset
            /// 32 plus its 16 bytes.
            /// </summary>
            public const int SizeInBytes = sizeof(float) * 12;

            public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration(
                new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
                new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
                new VertexElement(24, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
                new VertexElement(32, VertexElementFormat.Vector4, VertexElementUsage.TextureCoordinate, 1));

            VertexDeclaration IVertexType.VertexDeclaration
            {
                get { return VertexDeclaration; }
            }

            /// <summary>
            /// Sets every field from SizeInBytes bytes laid out as the fields are, in BitConverter's
            /// byte order.
            /// </summary>
            public void CreateFromBytes(byte[] bytes)
            {
                // Float i lies at byte 4 * i, so F(8) reads bytes 32 to 35, the same offset the
                // declaration gives TexWeights.
                float F(int i) => BitConverter.ToSingle(bytes, i * sizeof(float));
                Position = new Vector3(F(0), F(1), F(2));
                Normal = new Vector3(F(3), F(4), F(5));
                TextureCoordinate = new Vector2(F(6), F(7));
                TexWeights = new Vector4(F(8), F(9), F(10), F(11));
            }
        }
    }
}
