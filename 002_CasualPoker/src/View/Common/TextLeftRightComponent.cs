/*
 * Shows the title of the League at the base selector's current index in a label and repositions
 * the table whenever the view updates.
 */
using CasualPoker.Model.Leagues;
using UnityEngine;
namespace CasualPoker.View.Common
{
    public class TextLeftRightComponent : BaseLeftRightComponent
    {
        [SerializeField]
        protected UILabel _valueText;
        [SerializeField]
        protected UITable _valueTable;
        
        private League[] _values;
        
        public string curValue
        {
            get { return _values[curIndex].title; }
        }
        
        public void SetValues(League[] values, int index)
        {
            // curValue indexes this array, so an empty array makes any view update throw.
            _values = values;
            SetValues(_values.Length, index, false);
        }

        protected override void UpdateView()
        {
            _valueText.text = curValue;
            _valueTable.Reposition();
        }
    }
}
