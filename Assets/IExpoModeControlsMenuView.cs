using UnityEngine;

/// <summary>
/// The expo controls menu: where its camera looks from and where the players' souls line up.
/// </summary>
public interface IExpoModeControlsMenuView
{
    Transform CameraLocation { get; }

    Transform SoulSpawnPoint { get; }

    void SetLocation(Vector3 location);

    void Show();

    void Hide();

    void SetParent(Transform parent);
}
