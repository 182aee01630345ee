/*
 * Moves the decorator's main transform to selectedPos when chosen and to delectedPos when not, on
 * top of the base label toggle.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class MoveUpChooseCardDecorator : ChooseCardDecorator
    {
        public Vector3 selectedPos;
        public Vector3 delectedPos;

        protected override void SetChoosenStateInternal(bool choosen)
        {
            base.SetChoosenStateInternal(choosen);
            GetMainTransform().localPosition = choosen ? selectedPos : delectedPos;
        }
    }
}
