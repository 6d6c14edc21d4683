/*
 * Keeps a list of point-of-interest transforms. From them it exposes an average center and a
 * smoothed one, a rect and a rect with margin, a minimum Y and a target height delta. UpdateValues
 * and CalcCenter are the explicit calculation calls.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IPointOfInterestController 
{
    Vector3 AverageCenter { get; }

    Vector3 AverageCenterSmooth { get; }

    Rect PoiRect { get; }

    Rect PoiRectMargin { get; }

    Vector3 CalcCenter();

    float MinY { get; }

    void UpdateValues();

    float TargetHeightDelta();

    void AddPointOfInterest(Transform obj);

    void RemovePointOfInterest(Transform obj);

    List<Transform> GetPoiList();
}
