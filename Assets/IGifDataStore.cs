/*
 * Gives GIF frames one at a time: GetCurrentFrame reads a frame, AdvanceFrame moves on.
 */
using UnityEngine;

public interface IGifDataStore
{
    int FrameRate { get; }

    Texture2D GetCurrentFrame();

    void AdvanceFrame();

}
