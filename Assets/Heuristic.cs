/// <summary>
/// Four values, 0 to 3; the default is Manhattan, not None.
/// </summary>
public enum Heuristic {
    Manhattan,
    DiagonalManhattan,
    Euclidean,
    None
}
