/*
 * Eases a transform's local position toward a target each frame. Once the position is within
 * stopEpsilon, the component disables itself, so Update runs only while moving. Every setter
 * re-enables the component to restart motion. CheckInit, which Start calls, must run before any
 * setter, because the setters use the cached transform.
 */
using UnityEngine;

namespace Utils.Behaviours
{
    public class LagPosition : MonoBehaviour
    {
        private const float DEF_LERP_SPEED = 15f;
        private const float DEF_EPSILON = 1f;

        public float lerpSpeed;
        public float stopEpsilon;

        private Vector3 _targetPos;
        private Transform _trans;

        private void Start()
        {
            CheckInit();
        }

        public void CheckInit()
        {
            if (_trans == null)
            {
                // Fields left at zero get the defaults: 15 for speed and 1 for epsilon.
                if (lerpSpeed == 0)
                {
                    lerpSpeed = DEF_LERP_SPEED;
                }
                if (stopEpsilon == 0)
                {
                    stopEpsilon = DEF_EPSILON;
                }

                _trans = transform;
                // The target starts at the current position, so the first Update finds nothing to
                // do and stops.
                _targetPos = _trans.localPosition;
            }
        }

        public void SetCurrentPosition(Vector3 curPos)
        {
            _trans.localPosition = curPos;
            enabled = true;
        }

        public void AddDeltaToCurrentPosition(Vector3 delta)
        {
            _trans.localPosition = _trans.localPosition + delta;
            enabled = true;
        }

        // Установка целевой позиции
        public void SetTargetPosition(Vector3 targetPos)
        {
            _targetPos = targetPos;
            enabled = true;
        }

        public void AddDeltaToTarget(Vector3 delta)
        {
            _targetPos += delta;
            enabled = true;
        }

        public void MoveToTargetPosition()
        {
            _trans.localPosition = _targetPos;
            // Jumps straight to the target and stops easing.
            enabled = false;
        }

        // Обновление
        private void Update()
        {
            // Если значение близко к целевой точке
            float sqrDistance = (_targetPos - _trans.localPosition).sqrMagnitude;
            // Squared values are compared, so no square root is needed. Easing moves a fraction
            // lerpSpeed * deltaTime of the remaining distance each frame. At speed 15 and 60 fps
            // that is 0.25 of the way per frame.
            if (sqrDistance < stopEpsilon * stopEpsilon)
            {
                // завершить смещение
                _trans.localPosition = _targetPos;
                enabled = false;
                return;
            }

            // Смещаемся к точке
            _trans.localPosition = Vector3.Lerp(_trans.localPosition, _targetPos, lerpSpeed * Time.deltaTime);
        }
    }
}
