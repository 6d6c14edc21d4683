using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Shadow recording: while GlobalSettings.GifShadowRecord is set, keeps the last
/// GifShadowRecordTime seconds of the main camera as GifSizeX by GifSizeY frames at GifFrameRate,
/// ready to be played back or saved.
/// </summary>
internal class GifRecordingManager : MonoBehaviour, IGifRecordingManager
{
    private readonly Queue<Texture2D> _frames = new Queue<Texture2D>();
    private RenderTexture _renderTexture;
    private int _maxFrames;

    public static GifRecordingManager Instance { get; private set; }

    /// <summary>
    /// The first recorder stays: the one the "Base" scene brings again on each reset is destroyed with
    /// its duplicate GameManager.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
            Instance = this;
    }

    /// <summary>
    /// Waits a frame so GameManager has filled the Locator; game time is used, so nothing is
    /// recorded while the game is frozen.
    /// </summary>
    private IEnumerator Start()
    {
        yield return null;
        var settings = Locator.GlobalSettings;
        if (!settings.GifShadowRecord)
            yield break;

        _maxFrames = Mathf.CeilToInt(settings.GifShadowRecordTime * settings.GifFrameRate);
        _renderTexture = new RenderTexture(settings.GifSizeX, settings.GifSizeY, 24);
        while (true)
        {
            CaptureFrame(settings.GifSizeX, settings.GifSizeY);
            yield return new WaitForSeconds(1f / settings.GifFrameRate);
        }
    }

    /// <summary>
    /// The oldest frame's texture is reused once the recording is full.
    /// </summary>
    private void CaptureFrame(int width, int height)
    {
        var frame = _frames.Count >= _maxFrames ? _frames.Dequeue() : new Texture2D(width, height, TextureFormat.RGB24, false);

        var camera = ResourceDumpMB.Instance.MainCamera;
        var previousTarget = camera.targetTexture;
        camera.targetTexture = _renderTexture;
        camera.Render();
        camera.targetTexture = previousTarget;

        RenderTexture.active = _renderTexture;
        frame.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        frame.Apply();
        RenderTexture.active = null;

        _frames.Enqueue(frame);
    }

    /// <summary>
    /// The recording so far, oldest frame first.
    /// </summary>
    public IGifDataStore TestGif()
    {
        return new GifDataStore(_frames.ToArray(), Locator.GlobalSettings.GifFrameRate);
    }

    /// <summary>
    /// Writes the recording as numbered PNG frames to a new folder under Gifs in the persistent
    /// data path.
    /// </summary>
    public void DoShadowGifSaveNow()
    {
        var folder = Path.Combine(Path.Combine(Application.persistentDataPath, "Gifs"), DateTime.Now.ToString("yyyyMMdd_HHmmss"));
        Directory.CreateDirectory(folder);

        var i = 0;
        foreach (var frame in _frames)
        {
            File.WriteAllBytes(Path.Combine(folder, "frame_" + i.ToString("000") + ".png"), frame.EncodeToPNG());
            i++;
        }
    }
}
