/*
 * Readable and writable sun direction and color.
 */
using UnityEngine;

public interface ISunViewRef {
    Quaternion Direction { get; set; }
    Color Color { get; set; }
}
