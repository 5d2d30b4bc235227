/*
 * Draws a red and gray overlay for the out-of-bounds filter, with one texture pixel per map tile.
 * Refresh passes each tile, the map size and the editor's current context to
 * DrawMapEntityTool.IsWithinFogSafeZone. It then builds a mesh through MapFilterUtilities from the
 * cartography converter's world positions. Draw shows the mesh on a new GameObject on the Lightmap
 * layer. Draw clears earlier output first, and Clear destroys everything recorded in
 * _createdObjects.
 */
using System.Collections.Generic;
using Fennelia.Cartography;
using Unity.Mathematics;
using UnityEngine;
namespace SongsOfConquest.LevelEditor.MapFilters
{
    public class  OutOfBoundsFilter: IMapFilter
    {
        private ILevelEditorFacade _facade;
        private ICartographyConverter _converter;

        private List<Object> _createdObjects = new List<Object>();

        public SongsOfConquest.LevelEditorMapFilter SupportedFilter { get { return SongsOfConquest.LevelEditorMapFilter.OutOfBounds; } }
        public OutOfBoundsFilter(ILevelEditorFacade facade, ICartographyConverter converter) { _facade = facade; _converter = converter; }

        public void Draw()
        {
            Clear();

            (Mesh mesh, Material material) = Refresh();

            if (mesh == null || material == null) { return; }

            GameObject obj = new GameObject("Out Of Bounds Filter Visualizer") { layer = LayerMask.NameToLayer("Lightmap") };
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
        private (Mesh, Material) Refresh()
        {
            SongsOfConquest.Common.Map.MapFormat mapFormat = _facade.Serialization.GetMap();
            int width = mapFormat.Metadata.Size.x;
            int height = mapFormat.Metadata.Size.y;

            Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
            // Point filtering keeps the borders between tiles sharp.
            texture.filterMode = FilterMode.Point;

            List<Color> pixels = new List<Color>();

            // Texels are written row by row, matching the texture's row-major layout, with the
            // point given as (column, row).
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // The tile is drawn red when IsWithinFogSafeZone returns true and gray when it
                    // returns false.
                    bool isOutOfBounds = DrawMapEntityTool.IsWithinFogSafeZone(new Vector2Int(x,y), width, height, _facade.CurrentContext);
                    pixels.Add(isOutOfBounds ? Color.red : Color.gray);
                }
            }

            texture.SetPixels(pixels.ToArray());
            texture.Apply();

            // Recorded so that the next Draw or Clear destroys it.
            _createdObjects.Add(texture);

            float3 min = _converter.PointToWorld(new int2(-1, -1));
            // Uses the world positions of point (-1, -1) and of (width, height), one past the last
            // tile, as the height filter does.
            float3 max = _converter.PointToWorld(new int2(width, height));

            Mesh mesh = MapFilterUtilities.CreateMesh(new Vector3(min.x / 2f, 8, min.z / 2f), new Vector2(max.x, max.z));
            Material material = new Material(Shader.Find("Shader Graphs/SpriteUnlitShader"));
            material.mainTexture = texture;

            _createdObjects.Add(material);

            return (mesh, material);
        }
    }
}
