namespace MultiHeightmapProcessor
{
    /// <summary>
    /// A processed track: the texture asset names, and the terrain's triangle list.
    /// </summary>
    public class FinalMapObject
    {
        public string[] Images;
        public int[] terrainIndices;
        public MultiTerrainProcessor.VertexMultitextured[] terrainVertices;
    }
}
