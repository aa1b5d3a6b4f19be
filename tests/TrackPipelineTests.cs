/*
 * Builds a track from a generated heightmap through PipelineManager, using the project's importer
 * and processor, then reads the .xnb back through a ContentManager. Between them the tests cover
 * both the streamed path and the temp-file path of the writer.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using MonoGame.Framework.Content.Pipeline.Builder;
using MultiHeightmapProcessor;
using Xunit;

public class TrackPipelineTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory().FullName;

    // Builds a .mhf naming a grayscale heightmap and two textures, as mgcb does, and loads it back.
    FinalMapObject BuildAndLoad(int width, int length, Func<int, int, byte> brightness, out FinalMapObject processed)
    {
        byte[] pixels = new byte[width * length];
        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i] = brightness(i % width, i / width);
        }
        // This is a binary PGM: a P5 header with the size and a maximum of 255, then one byte per
        // pixel, row by row, as the loop above fills them.
        File.WriteAllBytes(Path.Combine(dir, "hill.pgm"), Encoding.ASCII.GetBytes($"P5\n{width} {length}\n255\n").Concat(pixels).ToArray());
        File.WriteAllLines(Path.Combine(dir, "track.mhf"), new[] { "hill.pgm", "rock", "snow" });

        var manager = new PipelineManager(dir, Path.Combine(dir, "bin"), Path.Combine(dir, "obj"));
        manager.AddAssembly(typeof(FinalMapObject).Assembly.Location);
        var built = manager.BuildContent(Path.Combine(dir, "track.mhf"), Path.Combine(dir, "bin", "track.xnb"), "TextFileImporter", "MultiTerrainProcessor");
        // Processing the built content again gives the in-memory map that the big-track test
        // compares against the loaded one.
        processed = (FinalMapObject)manager.ProcessContent(built);
        return new ContentManager(new GameServiceContainer(), Path.Combine(dir, "bin")).Load<FinalMapObject>("track");
    }

    [Fact]
    public void SmallTrackIsStreamedAndFollowsItsHeightmap()
    {
        var map = BuildAndLoad(5, 4, (x, y) => (byte)(x * 60 + y), out _);

        Assert.Equal(new[] { "rock", "snow" }, map.Images);
        Assert.Equal(5 * 4, map.terrainVertices.Length);
        Assert.Equal(4 * 3 * 6, map.terrainIndices.Length);
        var v = map.terrainVertices[3 + 2 * 5];
        // Brightness at (3, 2) is 3 * 60 + 2 = 182. A gray pixel averages to itself, so the height
        // is 182 / 255 * 30.
        Assert.Equal(new Vector3(3, (3 * 60 + 2) / 255f * MultiTerrainProcessor.MaxHeight, 2), v.Position);
        Assert.True(v.Normal.X < 0 && v.Normal.Y > 0, "the normal leans away from the rise along x");
        Assert.All(map.terrainVertices, w => Assert.Equal(1f, w.TexWeights.X + w.TexWeights.Y + w.TexWeights.Z + w.TexWeights.W, 4));
    }

    [Fact]
    public void BigTrackReadFromTempFilesEqualsTheProcessedMap()
    {
        // The side is 1024 + 1 = 1025, and 1025² = 1,050,625 exceeds the 1,048,576 limit, so the
        // writer takes the temp-file path.
        int side = (int)Math.Sqrt(FinalMapObjectWriter.MaxStreamedVertices) + 1;
        // Deleting the file first means the Exists check below proves that this build wrote it.
        File.Delete(Path.GetTempPath() + "RallyGameTmp1.tmp");
        var map = BuildAndLoad(side, side, (x, y) => (byte)(x ^ y), out var processed);

        Assert.True(File.Exists(Path.GetTempPath() + "RallyGameTmp1.tmp"));
        Assert.Equal(processed.Images, map.Images);
        Assert.Equal(processed.terrainIndices, map.terrainIndices);
        Assert.Equal(processed.terrainVertices, map.terrainVertices);
    }
}
