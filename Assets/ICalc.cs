/*
 * Declares one internal float helper that takes a minimum, a maximum and a percentage.
 */
using UnityEngine;

interface ICalc {
	float MinMaxPercentage (float min, float max, float perc);
}
