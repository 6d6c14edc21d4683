/// <summary>Delegate for graph progress events</summary>
public delegate void OnScanStatus (Pathfinding.Progress progress);
