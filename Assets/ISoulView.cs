/*
 * View side of a soul: it spawns, follows a target when deincarnated, takes a color and a move
 * target applied by DoMove or DoInstantMove, and signals readiness through WhenReady.
 */
using UnityEngine;
using UniRx;


internal interface ISoulView {
    bool Spawned { get; }
    Transform MyTransform { get; }
    void SoulSpawn();
    void Deincarnate(Transform followTarget);
    void Incarnate();
    void DisableSoul();
    void SetColor(Color color);
    void SetMoveTarget(Vector3 position);
    void DoMove();
    void DoInstantMove();
    void Remove();
    IObservable<Unit> WhenReady { get; }
}
