/*
 * Shows an integer value as a row of objects, one per step, so maxValue equals the number of
 * assigned objects.
 */
using UnityEngine;

namespace CasualPoker.View.Common
{
    public class DiscreteProgressBar : MonoBehaviour
    {
        [SerializeField] protected GameObject[] _barObjects;
        [SerializeField] protected UIGrid _grid;

        private int _value;

        #region Properties

        public int maxValue
        {
            get { return _barObjects.Length; }
        }

        public int value
        {
            get { return _value; }
            set
            {
                // Object i is active only when value is greater than i. Value 3 on five objects
                // turns on 0 to 2; zero or a negative value hides all of them, and a value above
                // maxValue shows all.
                _value = value;

                for (int i = 0; i < maxValue; i++)
                {
                    _barObjects[i].SetActive(_value > i);
                }

                if (_grid != null)
                {
                    _grid.repositionNow = true;
                }
            }
        }

        #endregion
    }
}
