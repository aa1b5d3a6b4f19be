/*
 * Exercises ContentBuilder directly, and runs the program's entry point twice on one folder.
 */
using System.IO;
using TextureBuilder;
using Xunit;

public class TextureBuilderTests
{
    [Fact]
    public void BuildsEachImageAsItsNameOrReportsTheMissingOne()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        // Each file is a one-pixel binary PGM, and the two differ in their single pixel byte, so
        // the two built textures differ.
        File.WriteAllText(Path.Combine(dir, "a.pgm"), "P5\n1 1\n255\nA");
        File.WriteAllText(Path.Combine(dir, "b.pgm"), "P5\n1 1\n255\nB");
        var builder = new ContentBuilder();
        builder.Add(Path.Combine(dir, "a.pgm"), "Texture1", null, "TextureProcessor");
        builder.Add(Path.Combine(dir, "b.pgm"), "Texture2", null, "TextureProcessor");

        Assert.Null(builder.Build());
        Assert.True(File.Exists(Path.Combine(builder.OutputDirectory, "Texture1.xnb")));
        Assert.True(File.Exists(Path.Combine(builder.OutputDirectory, "Texture2.xnb")));

        // Clear drops the items, so the second build reports only the missing file.
        builder.Clear();
        builder.Add(Path.Combine(dir, "none.pgm"), "Texture1", null, "TextureProcessor");
        Assert.Contains("none.pgm' does not exist", builder.Build());
    }

    [Fact]
    public void ASecondRunReplacesTheTexturesItCopiedBefore()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "a.pgm"), "P5\n1 1\n255\nA");
        File.WriteAllText(Path.Combine(dir, "b.pgm"), "P5\n1 1\n255\nB");
        var main = typeof(ContentBuilder).Assembly.EntryPoint;

        // The one argument joins the target folder and a source image with '*'. The first run's
        // Texture1.xnb is saved for comparison.
        main.Invoke(null, new object[] { new[] { dir + "*" + Path.Combine(dir, "a.pgm") } });
        byte[] first = File.ReadAllBytes(Path.Combine(dir, "Texture1.xnb"));
        main.Invoke(null, new object[] { new[] { dir + "*" + Path.Combine(dir, "b.pgm") } });

        // The sources differ only in their pixel byte, so equal bytes here would mean the second
        // run left the first texture in place.
        Assert.NotEqual(first, File.ReadAllBytes(Path.Combine(dir, "Texture1.xnb")));
    }
}
