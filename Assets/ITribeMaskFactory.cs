/*
 * Returns the mask controller for a tribe type.
 */
using UnityEngine;

public interface ITribeMaskFactory {
    TribeMaskControllerMB GetMask(TribeType type);
}
