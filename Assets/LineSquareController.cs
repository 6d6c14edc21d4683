/*
 * Creates a GameObject named after the playerbox argument with a LineSquare view, then forwards
 * corner points to it.
 */
using UnityEngine;

internal class LineSquareController
{
    private LineSquare _view;

    public LineSquareController() {
        
    }

    public void Create( string playerbox, Color color, int width ) {
        GameObject obj = new GameObject(playerbox);
        _view = obj.AddComponent<LineSquare>();
        // Runs before the component's Start, which reads this name and width.
        _view.Setup(playerbox, color, width);
    }

    /// <summary>
    /// Create must be called first, or _view is null.
    /// </summary>
    public void SetPoints( Vector3 tl, Vector3 lr ) {
        _view.SetPoints( tl, lr );
    }
}
