/*
 * A soul with an id, a transform and an input receiver. It can get a view at a position, take a
 * visual option, be spawned, and move between soul form and a body with Disincarnate (given a
 * transform to follow) and Incarnate. Streams report reincarnation requests, becoming visible or
 * hidden, and removal; vibration feedback is plugged in with SetVibration.
 */
using UnityEngine;
using UniRx;

public interface ISoulController {
    int Id { get; }
    bool SoulForm { get; }
    Transform MyTransform { get; }
    IControlsInputReceiver Input { get; }

    IObservable<ISoulController> WhenReincarnationRequest { get; }
    IObservable<ISoulController> WhenVisible { get; }
    IObservable<ISoulController> WhenHidden { get; }
    IObservable<ISoulController> WhenRemoved { get; }

    void CreateView(Vector3 pos);
    void SetVisualOption(IVisualOptionModel value);
    void SoulSpawn();
    void Disincarnate(Transform followTarget);
    void Incarnate();
    void SetPosition(Vector3 value);
    void SetSpawnTarget(Vector3 spawnPoint);

    void SetVibration(IVibrationController value);
    void DisableSoul();
    void Remove();
}
