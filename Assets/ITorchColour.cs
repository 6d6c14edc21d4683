/*
 * Torch visual that can be lit or unlit and given a color.
 */
using UnityEngine;

public interface ITorchColour {
    void SetLit(bool lit);
    void SetColor(Color value);
}
