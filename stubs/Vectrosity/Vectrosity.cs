// Stands in for Vectrosity (screen-space line drawing library): lines keep their points; nothing is
// rendered.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous
    }

    public class VectorLine
    {
        public VectorLine(string name, List<Vector2> points, float width, LineType lineType)
        {
            points2 = points;
        }

        public List<Vector2> points2;
        public Color color = Color.white;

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

        /// <summary>
        /// Nothing is rendered.
        /// </summary>
        public void Draw()
        {
        }
    }
}
