/// <summary>
/// Callback type that receives the AstarPath object on a scan.
/// </summary>
public delegate void OnScanDelegate (AstarPath script);
