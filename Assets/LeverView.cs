/*
 * Exposes the input receiver that the InputProducerViewRefMB component on the lever's GameObject
 * holds, on top of the usable-item view.
 */
using UnityEngine;

public class LeverView : UsableItemView, IObjectView, ILeverView, IUsableItemView {
    private readonly IInputProducerViewRef _inputProducerViewRef;

    public LeverView(GameObject go) : base(go) {
        _inputProducerViewRef = MyGameObject.GetComponent<InputProducerViewRefMB>();
    }

    public IInputReceiver InputReceiver {
        get { return _inputProducerViewRef.InputReceiver; }
    }
}
