/// <summary>
/// Two internal values, 0 and 1; Infinifactory is the default.
/// </summary>
internal enum GifRecorderImplementations
{
    Infinifactory,
    Moments,
}
