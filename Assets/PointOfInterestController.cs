/*
 * Keeps a list of transforms without duplicates. Each UpdateValues call derives their x and z
 * bounds, the midpoint, a smoothed midpoint that moves 5% toward it per call, and rectangles with
 * and without margin. It also tracks the spread in y. The rectangles store min and max values, not
 * position and size.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public interface IPointOfInterestController
{
	Vector3 AverageCenter { get; }
	Vector3 AverageCenterSmooth { get; }
	Rect PoiRect { get; }
	Rect PoiRectMargin { get; }
	float MinY { get; }

	void UpdateValues();
	float TargetHeightDelta();
	void AddPointOfInterest(Transform obj);
	void RemovePointOfInterest(Transform obj);
	List<Transform> GetPoiList();
}

public interface ICameraVignettingAdj
{
	void VignettingSet(bool value);
}

class PointOfInterestController : IPointOfInterestController
{
	/// <summary>
	/// The margin widens each side by 5 units, so a 10 unit span becomes 20.
	/// </summary>
	const int PoiBoxMargin = 5;
	const float Smoothness = 0.05f;
	const bool _debugPoi = false;

	Vector3 _poiAveragePos = Vector3.zero;
	readonly List<Transform> _pointsOfInterest = new List<Transform>();
	Vector3 _prevPlayerMiddleSmooth;
	float _minX;
	float _maxX;
	float _minZ;
	float _maxZ;
	float _minY;
	float _maxY;

	string[] poiNames;

	public PointOfInterestController(ICameraController camera)
	{
	}

	public Vector3 AverageCenter { get; private set; }
	public Vector3 AverageCenterSmooth { get; private set; }
	public Rect PoiRect { get; private set; }
	public Rect PoiRectMargin { get; private set; }
	public float MinY { get { return _minY; } }

	public Vector3 CalcCenter()
	{
		Vector3 result = Vector3.zero;

		for (int i = 0; i < _pointsOfInterest.Count; i++)
			result += _pointsOfInterest[i].position;

		return result / _pointsOfInterest.Count;
	}

	public void UpdateValues()
	{
		TargetHeightDelta();

		if (_pointsOfInterest.Count > 0)
		{
			_minX = 100;
			_maxX = -100;

			_minZ = 100;
			_maxZ = -100;

			for (int i = 0; i < _pointsOfInterest.Count; i++)
			{
				if (_pointsOfInterest[i].position.x < _minX) _minX = _pointsOfInterest[i].position.x;
				if (_pointsOfInterest[i].position.x > _maxX) _maxX = _pointsOfInterest[i].position.x;
				
				if (_pointsOfInterest[i].position.z < _minZ) _minZ = _pointsOfInterest[i].position.z;
				if (_pointsOfInterest[i].position.z > _maxZ) _maxZ = _pointsOfInterest[i].position.z;

				_poiAveragePos += _pointsOfInterest[i].position;
			}
			_poiAveragePos /= _pointsOfInterest.Count;
			// The midpoint of the bounds, with y fixed at 0. For x from −4 to 6 the centre x is 1.
			AverageCenter = new Vector3(_minX + (_maxX - _minX) / 2, 0, _minZ + (_maxZ - _minZ) / 2);
			// Each call moves 5% of the remaining gap. The first call starts from the origin
			// because the previous value is zero.
			AverageCenterSmooth = Vector3.Lerp(_prevPlayerMiddleSmooth, AverageCenter, Smoothness);
			_prevPlayerMiddleSmooth = AverageCenterSmooth;
			// The fields are reused as x=minX, y=maxX, width=minZ, height=maxZ.
			PoiRect = new Rect(_minX, _maxX, _minZ, _maxZ);
			
			PoiRectMargin = new Rect(PoiRect.x - PoiBoxMargin, PoiRect.y + PoiBoxMargin,
				PoiRect.width - PoiBoxMargin, PoiRect.height + PoiBoxMargin);
		}
	}

	public float TargetHeightDelta()
	{
		if (_pointsOfInterest.Count > 0)
		{
			// Seeding from the first element needs no sentinel. An empty list keeps the old min
			// and max.
			_minY = _pointsOfInterest[0].position.y;
			_maxY = _minY;
			for (int i = 1; i < _pointsOfInterest.Count; i++)
			{
				if (_minY > _pointsOfInterest[i].position.y) _minY = _pointsOfInterest[i].position.y;
				if (_maxY < _pointsOfInterest[i].position.y) _maxY = _pointsOfInterest[i].position.y;
			}
		}
		// Heights 0 and 3 give 3.
		return _maxY - _minY;
	}

	public void AddPointOfInterest(Transform obj)
	{
		// The Contains check keeps each transform in the list only once.
		if (!_pointsOfInterest.Contains(obj))
		{
			_pointsOfInterest.Add(obj);
		}
	}

	public void RemovePointOfInterest(Transform obj)
	{
		_pointsOfInterest.Remove(obj);
	}

	public List<Transform> GetPoiList()
	{
		// The live list is returned, so changes made by the caller affect the controller.
		return _pointsOfInterest;
	}
}
