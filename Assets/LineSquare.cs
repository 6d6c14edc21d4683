/*
 * A MonoBehaviour that draws a Vectrosity rectangle outline every frame between two corners stored
 * by SetPoints.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

internal class LineSquare : MonoBehaviour
{
    private Vector3[] _points;
    private VectorLine _line;
    private Vector3 _originalPos;
    private Vector3 _originalPos2;
    private string _name;
    private Color _color;
    private int _width;

    /// <summary>
    /// Reads _name and _width, so Setup must be called before Start runs. Calling it right after
    /// AddComponent is enough, because Start runs later.
    /// </summary>
    void Start(){

        // The list starts empty with room for 5 points; MakeRect supplies the rectangle's points.
        List<Vector2> points = new List<Vector2>(5);

        _line = new VectorLine(_name, points, _width, LineType.Continuous);
    }

    /// <summary>
    /// Rebuilds the rectangle from the stored corners before each Draw, so a SetPoints call shows
    /// up on the next frame.
    /// </summary>
    void Update(){
        _line.MakeRect(_originalPos, _originalPos2);
        _line.Draw();
    }

    public void SetPoints( Vector3 topLeft, Vector3 lowerRight ) {
        _originalPos = topLeft;
        _originalPos2 = lowerRight;
    }

    public void Setup( string newName, Color color, int width){
        _name = newName;
        _color = color;
        _width = width;
    }
}
