/*
 * Lays objects out along one axis so that hidden ones leave no gap. The first Align records each
 * object's local position as the layout, and every later call starts from those positions. Each
 * inactive object moves all later active objects by the distance between its own recorded
 * coordinate and the next object's.
 */
using UnityEngine;

namespace Utils.Behaviours
{
    public class AlignRow : MonoBehaviour
    {
        public enum EDirection
        {
            Horizontal,
            Vertical
        }

        [SerializeField]
        protected GameObject[] _allObjects;
        [SerializeField]
        protected EDirection _direction;

        Vector3[] _originalPositions;

        public void Align()
        {
            // The layout is recorded once, lazily. Positions changed before the first Align become
            // the layout.
            if (_originalPositions == null)
            {
                InitOriginalPositions();
            }
            float invisSpace = 0;
            for (int i = 0; i < _allObjects.Length; i++)
            {
                if (_allObjects[i].activeSelf)
                {
                    Vector3 initalPos = _originalPositions[i];
                    
                    if (_direction == EDirection.Horizontal)
                    {
                        initalPos.x += invisSpace;
                    }
                    else
                    {
                        initalPos.y += invisSpace;
                    }
                    _allObjects[i].transform.localPosition = initalPos;
                }
                else
                {
                    // Example: recorded x values are 0, 100 and 200, with the middle object
                    // hidden. The delta is 100 - 200 = -100, so the third object lands at 100. An
                    // inactive last object adds nothing, since no object follows it.
                    if (i < _allObjects.Length - 1)
                    {
                        float delta = GetDirCoord(_originalPositions[i]) - GetDirCoord(_originalPositions[i + 1]);
                        invisSpace += delta;
                    }
                }
            }
        }

        private void InitOriginalPositions()
        {
            _originalPositions = new Vector3[_allObjects.Length];
            for (int i = 0; i < _allObjects.Length; i++)
            {
                _originalPositions[i] = _allObjects[i].transform.localPosition;
            }
        }

        private float GetDirCoord(Vector3 v)
        {
            return _direction == EDirection.Horizontal ? v.x : v.y;
        }
    }
}
