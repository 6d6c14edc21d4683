/*
 * Music hooks called at level and match begin and end, plus a progress value setter.
 */
using UnityEngine;
using UniRx;

public interface ILevelMusic
{
	void HandleLevelBegin();

    void HandleMatchStart();

    void HandleMatchComplete();

    void HandleLevelComplete();

    void SetProgressValue(float value);
}
