// Stands in for Vectrosity (screen-space line drawing library): lines keep their points; nothing is
// rendered.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous,
        Discrete,
        Points
    }

    public class VectorLine
    {
        public VectorLine(string name, List<Vector2> points, float width, LineType lineType)
        {
            this.name = name;
            points2 = points;
            lineWidth = width;
            this.lineType = lineType;
        }

        public string name;
        public List<Vector2> points2;
        public float lineWidth;
        public LineType lineType;
        public Color color = Color.white;

        /// <summary>
        /// The points as last drawn.
        /// </summary>
        public Vector2[] drawnPoints = new Vector2[0];

        /// <summary>
        /// Sets the points to the closed outline of the rectangle with the two opposite corners.
        /// </summary>
        public void MakeRect(Vector2 corner, Vector2 oppositeCorner)
        {
            points2.Clear();
            points2.Add(corner);
            points2.Add(new Vector2(oppositeCorner.x, corner.y));
            points2.Add(oppositeCorner);
            points2.Add(new Vector2(corner.x, oppositeCorner.y));
            points2.Add(corner);
        }

        /// <summary>
        /// Sets the points to the closed outline of the ellipse, one more point than segments.
        /// </summary>
        public void MakeEllipse(Vector2 origin, float xRadius, float yRadius, int segments)
        {
            points2.Clear();
            for (int i = 0; i <= segments; i++)
            {
                float angle = 2f * Mathf.PI * i / segments;
                points2.Add(new Vector2(origin.x + xRadius * Mathf.Cos(angle), origin.y + yRadius * Mathf.Sin(angle)));
            }
        }

        public void Draw()
        {
            drawnPoints = points2.ToArray();
        }
    }
}
