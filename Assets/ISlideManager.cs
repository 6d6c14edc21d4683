/*
 * Hands out slide controllers for damage info on slide and on slide end, and counts slides.
 */
using UnityEngine;

public interface ISlideManager {
    int SlideCount { get; }
    ISlideController HandleSlide(IDamageInfo info, string objectSound, string material);
    ISlideController HandleSlideEnd(IDamageInfo info);
}
