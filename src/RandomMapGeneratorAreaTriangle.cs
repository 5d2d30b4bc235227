/*
 * Holds one triangle of a generator area: its vertex points, a rounded centroid and the set of
 * tiles it covers.
 */
using System.Collections.Generic;
using Drawing;
using Fennelia.Cartography;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class RandomMapGeneratorAreaTriangle
    {
        //Using list for easier generalization
        public List<Vector2Int> EdgePoints = new ();
        public Vector2Int Centroid;

        public HashSet<Vector2Int> ContainingPoints = new ();

        /// <summary>
        /// Needs at least three edge points. The coordinates are averaged and rounded, so (0,0),
        /// (3,0) and (0,4) give (1,1).
        /// </summary>
        public void RecalculateCenter()
        {
            Vector2Int a = EdgePoints[0];
            Vector2Int b = EdgePoints[1];
            Vector2Int c = EdgePoints[2];

            Centroid = new Vector2Int(Mathf.RoundToInt((a.x + b.x + c.x) / 3.0f), Mathf.RoundToInt((a.y + b.y + c.y) / 3.0f));
        }

        public void DebugDraw(ICartographyConverter converter, Color color)
        {
            // Drawn only when there are exactly three points. Each vertex is raised by 0.1 in
            // world height before the wire triangle is drawn.
            if (EdgePoints.Count == 3)
            {
                using (Draw.ingame.WithLineWidth(3))
                {
                    var a = converter.PointToWorld(EdgePoints[0].ToInt2());
                    var b = converter.PointToWorld(EdgePoints[1].ToInt2());
                    var c = converter.PointToWorld(EdgePoints[2].ToInt2());
                    a.y += 0.1f;
                    b.y += 0.1f;
                    c.y += 0.1f;
                    Draw.ingame.WireTriangle(a, b, c, color);
                }
            }
        }
    }
}
