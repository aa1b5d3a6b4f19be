/*
 * Checks the importer's output lines, and that one game frame draws the track over the clear
 * color.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using MultiHeightmapProcessor;
using Xunit;

public class GameTests
{
    [Fact]
    public void ImporterPutsTheFolderLast()
    {
        string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "a.mhf");
        File.WriteAllLines(file, new[] { "hill.png", "grass" });
        // The expected folder ends in a backslash, and an empty file still yields the folder as
        // its only line.
        string folder = Path.GetDirectoryName(file) + "\\";

        Assert.Equal(new[] { "hill.png", "grass", folder }, new TextFileImporter().Import(file, null));
        File.WriteAllText(file, "");
        Assert.Equal(new[] { folder }, new TextFileImporter().Import(file, null));
    }

    [Fact]
    public void OneFrameLoadsAndDrawsTheTrack()
    {
        using (var game = new XNAseries4.Game1())
        {
            game.RunOneFrame();
            var pixels = new Color[game.GraphicsDevice.PresentationParameters.BackBufferWidth * game.GraphicsDevice.PresentationParameters.BackBufferHeight];
            game.GraphicsDevice.GetBackBufferData(pixels);
            Assert.Contains(Color.CornflowerBlue, pixels);
            // A pixel greener than it is red or blue counts as terrain, so the two assertions
            // together show background and track in the same frame.
            Assert.Contains(pixels, p => p.G > p.R && p.G > p.B);
        }
    }
}
