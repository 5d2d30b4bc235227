/*
 * Draws a colour overlay of map elevation for the height filter. RefreshHeightFilter turns each
 * tile's elevation into one pixel of a point-filtered texture as wide and tall as the map. It then
 * builds a mesh through MapFilterUtilities, with bounds taken from the cartography converter. Draw
 * places the mesh on a new GameObject on the Lightmap layer. Draw always clears first, and the
 * texture, material and GameObject are recorded so Clear can destroy them.
 */
using System.Collections.Generic;
using Fennelia.Cartography;
using SongsOfConquest.Common.Map;
using Unity.Mathematics;
using UnityEngine;
namespace SongsOfConquest.LevelEditor.MapFilters
{
    public class HeightMapFilter : IMapFilter
    {
        private ILevelEditorFacade _facade;
        private ICartographyConverter _converter;

        private List<Object> _createdObjects = new List<Object>();

        public SongsOfConquest.LevelEditorMapFilter SupportedFilter { get { return SongsOfConquest.LevelEditorMapFilter.Height; } }
        public HeightMapFilter(ILevelEditorFacade facade, ICartographyConverter converter) { _facade = facade; _converter = converter; }

        public void Draw()
        {
            Clear();

            (Mesh mesh, Material material) = RefreshHeightFilter();

            if (mesh == null || material == null) { return; }

            GameObject obj = new GameObject("Map Height Filter Visualizer");
            obj.layer = LayerMask.NameToLayer("Lightmap");
            MeshFilter meshFilter = obj.AddComponent<MeshFilter>();
            meshFilter.mesh = mesh;
            MeshRenderer meshRenderer = obj.AddComponent<MeshRenderer>();

            meshRenderer.material = material;
            _createdObjects.Add(obj);
        }

        public void Update()
        {
        }

        public void Clear()
        {
            foreach (Object obj in _createdObjects)
            {
                Object.Destroy(obj);
            }

            _createdObjects.Clear();
        }

        private (Mesh, Material) RefreshHeightFilter()
        {
            SongsOfConquest.Common.Map.MapFormat mapFormat = _facade.Serialization.GetMap();
            int width = mapFormat.Metadata.Size.x;
            int height = mapFormat.Metadata.Size.y;

            Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
            // Point filtering keeps each tile a hard-edged block of colour instead of blending it
            // with its neighbours.
            texture.filterMode = FilterMode.Point;

            // The outer loop runs over y and the inner over x, and the index is built from (x, y).
            // The pixel order therefore matches the row-major layout of the texture.
            List<Color> pixels = new List<Color>();

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    float val = mapFormat.Contents.ElevationsArray[mapFormat.PointToIndex(new Vector2Int(x, y))];
                    // Maps elevation linearly: 0 gives 0.2, 3 gives 0.5, 8 or more gives 1, and -2
                    // or less gives 0. Red is kept at half the green, so higher ground is
                    // brighter.
                    float lerpVal = Mathf.Clamp01(0.2f + (val * 0.1f));
                    // The alpha value is dropped, since RGB24 has no alpha channel.
                    pixels.Add(new Color(lerpVal * 0.5f, lerpVal, 0, lerpVal));
                }
            }

            // SetPixels takes width times height colours, which is what the two loops produce.
            texture.SetPixels(pixels.ToArray());
            texture.Apply();

            _createdObjects.Add(texture);

            float3 min = _converter.PointToWorld(new int2(-1, -1));
            // The mesh bounds come from the world positions of the point just before the first
            // tile and the point one past the last.
            float3 max = _converter.PointToWorld(new int2(width, height));

            Mesh mesh = MapFilterUtilities.CreateMesh(new Vector3(min.x / 2f, 8, min.z / 2f), new Vector2(max.x, max.z));
            Material material = new Material(Shader.Find("Shader Graphs/SpriteUnlitShader"));
            material.mainTexture = texture;

            _createdObjects.Add(material);

            return (mesh, material);
        }
    }
}
