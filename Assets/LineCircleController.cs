/*
 * Wraps a LineCircle view: Create builds a GameObject named "Line" that carries it, passing the
 * name argument to Setup, and SetPos forwards positions to it.
 */
using UnityEngine;

internal class LineCircleController
{
    private LineCircle _view;

    public LineCircleController()
    {

    }

    public void Create( string name, Vector2 size, Color color, int width ){
        GameObject obj = new GameObject("Line");
        _view = obj.AddComponent<LineCircle>();
        _view.Setup(name, size, color, width);
    }

    /// <summary>
    /// Create must run first, otherwise _view is null.
    /// </summary>
    public void SetPos( Vector2 pos ) {
        _view.SetPosition( pos );
    }
}
