/*
 * Per-player tutorial that takes controls input and is updated through HandleUpdate. It follows
 * item set, touch, exit and release events and points at a world target. It can be shown or
 * hidden, recolored, removed or destroyed immediately.
 */
using UnityEngine;

public interface IPlayerTutorial 
{
    IControlsInputReceiver Input { get; }

    void HandleUpdate();

    void Hide();

    void HandleItemSet(IUsableItemController value);

    void HandleItemTouched(IUsableItemController value);

    void HandleItemExited(IUsableItemController value);

    void HandleItemReleased(IUsableItemController value);

    void SetWorldTarget(Transform value);

    void SetActive(bool value);

    void Remove();

    void DestroyImmediately();

    void SetColor(Color value);
}
