/// <summary>Delegate with node as parameter</summary>
public delegate void NodeDelegate (Pathfinding.GraphNode node);
