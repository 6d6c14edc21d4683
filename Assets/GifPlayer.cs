/*
 * Shows an IGifDataStore on a renderer by putting the current frame on its material's main
 * texture, advancing, and then waiting 1/FrameRate seconds of real time, so Time.timeScale does
 * not affect playback.
 */
using System.Collections;
using UnityEngine;

class GifPlayer
{
    private bool _playing;
    private Task _playTask;
    private int _playId;
    readonly IGifDataStore _model;
    readonly Renderer _view;

    public GifPlayer(IGifDataStore model, Renderer view)
    {
        _model = model;
        _view = view;
    }

    public void Play()
    {
        // Each call starts a new routine; any earlier routine ends at its next loop check.
        _playTask = new Task(PlayRoutine(), true);
    }

    private IEnumerator PlayRoutine()
    {
        _playing = true;
        int id = ++_playId;

        // A Play after Stop sets _playing to true again, but any older loop still exits because
        // its id no longer matches.
        while (_playing && id == _playId)
        {
            _view.material.mainTexture = _model.GetCurrentFrame();
            _model.AdvanceFrame();
            yield return new WaitForSecondsRealtime(1f / _model.FrameRate);
        }
    }

    public void Stop()
    {
        _playing = false;
    }
}
