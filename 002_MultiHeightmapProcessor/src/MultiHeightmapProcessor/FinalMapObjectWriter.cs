using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace MultiHeightmapProcessor
{
    /// <summary>
    /// Writes what Map_Reader reads: a bool telling whether the map is too big to stream, the
    /// texture names, then either the indices and vertices or nothing, the two arrays going to
    /// RallyGameTmp1.tmp and RallyGameTmp2.tmp in the temp folder instead.
    /// </summary>
    [ContentTypeWriter]
    public class FinalMapObjectWriter : ContentTypeWriter<FinalMapObject>
    {
        /// <summary>
        /// The most vertices streamed in the .xnb (a 1024 x 1024 heightmap). MonoGame's reflective
        /// writer and reader take each vertex field by field, which cost about four seconds more per
        /// million vertices to build and load than the raw bytes of the temp files.
        /// </summary>
        public const int MaxStreamedVertices = 1 << 20;

        protected override void Write(ContentWriter output, FinalMapObject value)
        {
            bool isBig = value.terrainVertices.Length > MaxStreamedVertices;
            output.WriteObject(isBig);
            output.WriteObject(value.Images);
            if (isBig)
            {
                WriteTempFile("RallyGameTmp1.tmp", MemoryMarshal.AsBytes<int>(value.terrainIndices));
                WriteTempFile("RallyGameTmp2.tmp", MemoryMarshal.AsBytes<MultiTerrainProcessor.VertexMultitextured>(value.terrainVertices));
            }
            else
            {
                output.WriteObject(value.terrainIndices);
                output.WriteObject(value.terrainVertices);
            }
        }

        /// <summary>
        /// The Int32 header is the file's whole length, so Map_Reader's loops, which run from offset
        /// 4 while below it, read every element.
        /// </summary>
        private static void WriteTempFile(string name, ReadOnlySpan<byte> data)
        {
            using (FileStream file = File.Create(Path.GetTempPath() + name))
            {
                file.Write(BitConverter.GetBytes(data.Length + 4));
                file.Write(data);
            }
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "zenriZo.Map_Reader, zenriZo";
        }
    }
}
