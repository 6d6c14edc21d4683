/*
 * One slide on an origin rigidbody, updated and ended with damage info, keeping the latest info
 * and a total.
 */
using UnityEngine;

public interface ISlideController {
    Rigidbody OriginRigidbody { get; }
    IDamageInfo LatestDamageInfo { get; }
    float GetTotal();
    void UpdateSlide(IDamageInfo info);
    void EndSlide(IDamageInfo info);
}
