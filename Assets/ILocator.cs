/*
 * Internal registry with one setter for each shared service or scene container. It covers global
 * and game settings, audio and music, Unity events, game state, the weapon and blood factories,
 * the material helpers, calculation and time. It also covers the trail, weapon, character and soul
 * containers, image upload, bot count, the AI player manager, the menu manager and screen
 * resolution.
 */
using UnityEngine;
using UniRx;

internal interface ILocator 
{
    void SetGlobalSettings(IGlobalGameSettings settings);

    void SetGameSettings(IGameSettings settings);

    void SetAudio(IAudioManager audio);

    void SetMusic(IMusicManager music);

    void SetUnityEvents(IUnityEvents audio);

    void SetGameState(IGameState state);

    void SetWeaponFactory(IWeaponFactory getComponent);

    void SetMaterialVisualManager(IMaterialVisualsManager visualManager);

    void SetMaterialTools(IMaterialTools materialTools);

    void SetCalc(ICalc calc);

    void SetTime(ITimeController time);

    void SetTrailContainer(Transform value);

    void SetWeaponContainer(Transform value);

    void SetCharacterContainer(Transform value);

    void SetSoulContainer(Transform value);

    void SetImgurUpload(IImgurUpload value);

    void SetBloodFactory(Assets.Components.Effects.Blood.IBloodFactory value);

    void SetBotCount(IBotCount value);

    void SetAiPlayerManager(IAiPlayerManager value);

    void SetMenuManager(IMenuManager value);

    void SetScreenResolution(IScreenResolutionController value);
}
