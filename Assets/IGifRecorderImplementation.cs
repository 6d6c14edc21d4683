/*
 * Internal recorder contract offering per-update handling, an immediate shadow GIF save, teardown
 * and test accessors.
 */
using UnityEngine;

internal interface IGifRecorderImplementation
{
    void SaveShadowGifNow();
    void HandleUpdate();
    void MyDestroy();
    Texture2D TestTexture();
    IGifDataStore TestGif();
}
