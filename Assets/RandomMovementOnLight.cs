/*
 * Makes a light flicker and wander. A never-ending coroutine picks a random range and, for each
 * axis with a non-zero allowance, a random local position around the start. It then eases the
 * light and the object toward them over a random duration before picking again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using UniRx;

public class RandomMovementOnLight : MonoBehaviour
{
    [SerializeField]
    [Header("Light")]
    Light _myLight = null;

    [Header("Light Range")]
    [SerializeField]
    float _minRange = 2f;
    [SerializeField]
    float _maxRange = 8f;

    [Header("Light Movement")]
    [SerializeField]
    Transform _movementObj;
    [SerializeField]
    Vector3 _maxMovement;

    [SerializeField]
    [Header("Time")]
    float _maxTimeChange;
    [SerializeField]
    float _minTime;

    Vector3 _startPos;

    float _timer;

    float _randomLightRange;
    float _randomTransitionTime;

    float _randomMovementX;
    float _randomMovementY;
    float _randomMovementZ;

    /// <summary>
    /// Seeded from the start position, so fixed axes keep their start value when the position is
    /// rebuilt each frame.
    /// </summary>
    float _randomMovementXCurrent;
    float _randomMovementYCurrent;
    float _randomMovementZCurrent;

    void Start()
    {
        _startPos = _movementObj.localPosition;
        _randomMovementXCurrent = _startPos.x;
        _randomMovementYCurrent = _startPos.y;
        _randomMovementZCurrent = _startPos.z;
        StartCoroutine(RandomLightFlicker());
    }

    IEnumerator RandomLightFlicker()
    {
        while (true)
        {
            _timer = 0;

            _randomLightRange = Random.Range(_minRange, _maxRange);
            // If the duration comes out as 0, the inner loop is skipped and the cycle only waits
            // one frame.
            _randomTransitionTime = Random.Range(_minTime, _maxTimeChange);

            if (_maxMovement.x != 0)
            {
                _randomMovementX = Random.Range(_startPos.x - (_maxMovement.x/2f), _startPos.x + (_maxMovement.x/2f));
            }
            if (_maxMovement.y != 0)
            {
                _randomMovementY = Random.Range(_startPos.y - (_maxMovement.y/2f), _startPos.y + (_maxMovement.y/2f));
            }
            if (_maxMovement.z != 0)
            {
                _randomMovementZ = Random.Range(_startPos.z - (_maxMovement.z/2f), _startPos.z + (_maxMovement.z/2f));
            }

            while (_timer < _randomTransitionTime)
            {
                yield return null;

                _timer += Time.deltaTime;

                // Blends from the current value with a rising fraction, so motion speeds up near
                // the end. The fraction clamps at 1, so the value lands on the target. Example:
                // current 4, target 8, half the time gone gives 6.
                _myLight.range = Mathf.Lerp(_myLight.range, _randomLightRange, _timer / _randomTransitionTime);

                if (_maxMovement.x != 0)
                {
                    _randomMovementXCurrent = Mathf.Lerp(_movementObj.localPosition.x, _randomMovementX, _timer / _randomTransitionTime);
                }
                if (_maxMovement.y != 0)
                {
                    _randomMovementYCurrent = Mathf.Lerp(_movementObj.localPosition.y, _randomMovementY, _timer / _randomTransitionTime);
                }
                if (_maxMovement.z != 0)
                {
                    _randomMovementZCurrent = Mathf.Lerp(_movementObj.localPosition.z, _randomMovementZ, _timer / _randomTransitionTime);
                }

                // Rebuilding the whole position overwrites any outside change to the local
                // position, including on fixed axes.
                _movementObj.localPosition = new Vector3(_randomMovementXCurrent, _randomMovementYCurrent, _randomMovementZCurrent);
            }

            yield return null;
        }
    }
}
