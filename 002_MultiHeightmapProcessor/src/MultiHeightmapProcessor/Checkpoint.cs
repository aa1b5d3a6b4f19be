/*
 * Describes a checkpoint as a box with a position, a size, a scale, a passed flag and a time.
 */
using Microsoft.Xna.Framework;

namespace MultiHeightmapProcessor
{
    public class Checkpoint
    {
        public Vector3 position;
        public bool isPassed;
        public float time;
        public int boxX;
        public int boxY;
        public int boxZ;
        public Vector3 scale;

        /// <summary>
        /// Height is fixed, with y=25 and boxY=60, so Checkpoint(10,40,8,6) gives position
        /// (10,25,40) and scale (8,60,6).
        /// </summary>
        public Checkpoint(int x, int z, int xDim, int zDim)
        {
            position = new Vector3(x, 25, z);
            boxX = xDim;
            boxY = 60;
            boxZ = zDim;
            scale = new Vector3(boxX, boxY, boxZ);
        }
        public Checkpoint() { }

    }
}
