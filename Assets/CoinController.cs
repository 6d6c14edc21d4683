/*
 * Coin logic that turns contacts reported by its view into a call on the touching character's
 * CharacterIO, and removes the coin through the view once it is collected.
 */
using UniRx;
using UnityEngine;

public class CoinController : ObjectController, ICoinController {
    readonly ICoinView _view;

    public CoinController(ICoinView view) : base(view) {
        _view = view;

        _view.WhenTriggered.Subscribe(HandleTriggered);
    }

    public void HandleCollected() {
        _view.Remove();
    }

    void HandleTriggered(Collider value) {
        GameObject go = value.gameObject;
        // Only colliders on the character interaction layer that carry a CharacterIO count; every
        // other contact is ignored.
        if (go.layer == GameConfig.CharacterInteractionLayer) {
            CharacterIO io = go.GetComponent<CharacterIO>();
            if (io != null) {
                io.HandleCoinTouched(this);
            }
        }
    }
}
