/*
 * Stores a fixed array of frame textures with a frame rate and a cursor; AdvanceFrame steps
 * forward and wraps from the last frame back to 0.
 */
using UnityEngine;

class GifDataStore : IGifDataStore
{
    private int _curFrame;
    readonly Texture2D[] _frames;

    public GifDataStore(Texture2D[] frames, int frameRate)
    {
        _frames = frames;
        FrameRate = frameRate;
    }

    public int FrameRate { get; private set; }

    public Texture2D GetCurrentFrame()
    {
        return _frames[_curFrame];
    }

    public void AdvanceFrame()
    {
        if (_curFrame < _frames.Length - 1)
        {
            _curFrame += 1;
        }
        else
        {
            _curFrame = 0;
        }
    }
}
