using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Draws an ellipse outline of the given width and height around a screen point each frame; Setup
/// must run before Start, because Start reads _name and _width to build the line.
/// </summary>
internal class LineCircle : MonoBehaviour
{
    private const int Segments = 32;

    private VectorLine _line;
    private Vector2 _position;
    private Vector2 _size;
    private string _name;
    private Color _color;
    private int _width;

    void Start(){
        // One more point than segments closes the outline.
        List<Vector2> points = new List<Vector2>(Segments + 1);

        _line = new VectorLine(_name, points, _width, LineType.Continuous);
        _line.color = _color;
    }

    void Update(){
        _line.MakeEllipse(_position, _size.x * 0.5f, _size.y * 0.5f, Segments);
        _line.Draw();
    }

    public void SetPosition( Vector2 pos ) {
        _position = pos;
    }

    public void Setup( string newName, Vector2 size, Color color, int width){
        _name = newName;
        _size = size;
        _color = color;
        _width = width;
    }
}
