/*
 * Uploads the processed track's vertices and indices to GPU buffers once in LoadContent, then
 * draws them every frame with a lit, single-textured BasicEffect. The camera and projection are
 * fitted to a bounding sphere around the vertex positions. Draw binds both buffers and issues one
 * triangle-list call per effect pass, and Update only checks Escape to exit.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MultiHeightmapProcessor;

namespace XNAseries4
{
    /// <summary>
    /// Loads the track through Map_Reader and draws its terrain, textured and lit as a TrackOptions
    /// says, under a fixed camera that shows the whole track.
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        VertexBuffer vertexBuffer;
        IndexBuffer indexBuffer;
        BasicEffect effect;

        public Game1()
        {
            // The device manager must be created here, before the game runs, because it creates
            // the GraphicsDevice that LoadContent and Draw use.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            FinalMapObject map = Content.Load<FinalMapObject>("track");
            vertexBuffer = new VertexBuffer(GraphicsDevice, MultiTerrainProcessor.VertexMultitextured.VertexDeclaration,
                map.terrainVertices.Length, BufferUsage.WriteOnly);
            vertexBuffer.SetData(map.terrainVertices);
            // Thirty-two-bit indices let the buffer address more than 65,536 vertices, which a
            // heightmap of 257 x 257 or larger has.
            indexBuffer = new IndexBuffer(GraphicsDevice, IndexElementSize.ThirtyTwoBits, map.terrainIndices.Length,
                BufferUsage.WriteOnly);
            indexBuffer.SetData(map.terrainIndices);

            TrackOptions options = new TrackOptions();
            BoundingSphere track = BoundingSphere.CreateFromPoints(map.terrainVertices.Select(v => v.Position));
            effect = new BasicEffect(GraphicsDevice);
            effect.TextureEnabled = true;
            // BasicEffect samples a single texture, so only the first name in Images is loaded and
            // drawn.
            effect.Texture = Content.Load<Texture2D>(map.Images[0]);
            effect.LightingEnabled = true;
            effect.AmbientLightColor = new Vector3(options.LightColor.X, options.LightColor.Y, options.LightColor.Z)
                * options.AmbientIntensity;
            effect.DirectionalLight0.Direction = Vector3.Normalize(options.LightDirectional);
            effect.DirectionalLight0.DiffuseColor = new Vector3(options.LightDiffuseColor.X,
                options.LightDiffuseColor.Y, options.LightDiffuseColor.Z);
            // The eye offset has length 2 (1.2² + 1.6² = 4), so the camera sits two radii from the
            // center, above it and on the +z side. The far plane at ten radii lies well past the
            // sphere's far edge at three.
            effect.View = Matrix.CreateLookAt(track.Center + new Vector3(0, 1.2f, 1.6f) * track.Radius, track.Center,
                Vector3.Up);
            effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4,
                GraphicsDevice.Viewport.AspectRatio, 1, track.Radius * 10);
        }

        protected override void Update(GameTime gameTime)
        {
            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                Exit();
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            GraphicsDevice.SetVertexBuffer(vertexBuffer);
            GraphicsDevice.Indices = indexBuffer;
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // The primitive count is in triangles, not indices: 72 indices, for example, give
                // 24 triangles.
                GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, indexBuffer.IndexCount / 3);
            }
            base.Draw(gameTime);
        }
    }
}
