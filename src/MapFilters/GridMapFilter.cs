/*
 * Draws a line grid over the edited map for the grid filter. Draw clears what was made before,
 * then builds a line mesh from the map's x and y sizes and pairs it with a white material. It puts
 * both on a new GameObject on the Lightmap layer. Every created mesh, material and GameObject is
 * recorded in _createdObjects so Clear can destroy them, which keeps repeated draws from piling up
 * copies.
 */
using System.Collections.Generic;
using SongsOfConquest.Client;
using SongsOfConquest.Common;
using UnityEngine;
namespace SongsOfConquest.LevelEditor.MapFilters
{
    public class GridMapFilter : IMapFilter
    {
        private ILevelEditorFacade _facade;

        private List<Object> _createdObjects = new List<Object>();

        public LevelEditorMapFilter SupportedFilter { get { return LevelEditorMapFilter.Grid; } }
        public GridMapFilter(ILevelEditorFacade facade) { _facade = facade; }

        public void Draw()
        {
            Clear();

            (Mesh mesh, Material material) = UpdateGridFilter();

            if (mesh == null || material == null) { return; }

            GameObject obj = new GameObject("Map Height Filter Visualizer");
            obj.layer = LayerMask.NameToLayer("Lightmap");
            obj.AddComponent<MeshFilter>().mesh = mesh;
            obj.AddComponent<MeshRenderer>().material = material;

            _createdObjects.Add(obj);
        }

        public void Update()
        {
        }

        private (Mesh, Material) UpdateGridFilter()
        {
            Mesh mesh = new Mesh();

            List<Vector3> points = new List<Vector3>();
            SongsOfConquest.Common.Map.MapFormat mapFormat = _facade.Serialization.GetMap();
            int mapSizeX = mapFormat.Metadata.Size.x;
            int mapSizeY = mapFormat.Metadata.Size.y;

            List<int> lineIndices = new List<int>();
            // Shifts every line by half a unit in x and z, so a map 10 wide has column lines at x
            // = -0.5, 0.5, ..., 9.5.
            Vector3 offset = new Vector3(-0.5f, 0, -0.5f);
            // Each iteration adds two vertices for one line, so index 2 * i addresses a column
            // iteration's first vertex. A width of 10 gives 11 column lines and 22 vertices.
            // Row lines use the Y size for their count and the X size for their length.
            for (int i = 0; i <= mapSizeX; i++)
            {
                //column line
                points.Add(new Vector3(i, 0, 0) + offset);
                points.Add(new Vector3(i, 0, mapSizeY) + offset);
                lineIndices.Add(2 * i);
                lineIndices.Add(2 * i + 1);
            }
            for (int i = 0; i <= mapSizeY; i++)
            {
                //row line
                lineIndices.Add(points.Count);
                points.Add(new Vector3(0, 0, i) + offset);
                lineIndices.Add(points.Count);
                points.Add(new Vector3(mapSizeX, 0, i) + offset);
            }

            mesh.vertices = points.ToArray();
            // Lines topology joins each consecutive pair of indices into one segment.
            mesh.SetIndices(lineIndices.ToArray(), MeshTopology.Lines, 0);

            Material material = new Material(Shader.Find("Sprites/Default"));
            material.color = Color.white;

            // Recorded so that Clear destroys them along with the GameObject.
            _createdObjects.Add(material);
            _createdObjects.Add(mesh);

            return (mesh, material);
        }

        public void Clear()
        {
            foreach (Object obj in _createdObjects)
            {
                Object.Destroy(obj);
            }

            _createdObjects.Clear();
        }
    }
}
