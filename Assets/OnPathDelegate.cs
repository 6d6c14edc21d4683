/// <summary>Delegate with path as parameter</summary>
public delegate void OnPathDelegate (Pathfinding.Path p);
