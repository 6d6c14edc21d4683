/*
 * Internal entry point that asks for the shadow GIF to be saved immediately.
 */
using UnityEngine;

internal interface IGifRecordingManager
{
    void DoShadowGifSaveNow();
}
