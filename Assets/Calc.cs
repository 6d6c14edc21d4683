/*
 * Maps a fraction to a point between two bounds, so min 10, max 20, perc 0.5 gives 15.
 */
using UniRx;
using UnityEngine;

public interface ICalc
{
	float MinMaxPercentage(float min, float max, float perc);
}

class Calc : ICalc
{
	public float MinMaxPercentage(float min, float max, float perc)
	{
		float diff = max - min;
		return min + diff * perc;
	}
}
