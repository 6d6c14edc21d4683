/*
 * Plays a single sound at a given world position.
 */
using UnityEngine;

public interface IOneShotSoundController 
{
    void Play(Vector3 pos);
}
