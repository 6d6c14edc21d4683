/// <summary>Delegate with graph as parameter</summary>
public delegate void OnGraphDelegate (Pathfinding.NavGraph graph);
