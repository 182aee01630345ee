/*
 * Moves an ability card between its normal place and a zoomed state through a Zoomer, and keeps a
 * description panel in step with it. Init must run first: it records the card's local position and
 * scale as the normal state and builds the Zoomer, which the other methods rely on. SetData swaps
 * the described ability and resets the old one first. Zoom and Unzoom act only when the zoom state
 * would change, and they show or hide the description alongside the animation.
 */
using CasualPoker.View.SceneViews.Battle.Common;
using CasualPoker.Model.Battle;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities
{
    public class BattleAbilityZoomAnimation : MonoBehaviour
    {
        /// <summary>
        /// False until Init has created the zoomer.
        /// </summary>
        private bool isZoomed => _zoomer != null && _zoomer.isZoomed;
    
        private Transform _trans;
        private Vector3 _normalPosition;
        private Vector3 _normalScale;
        
        private BADescriptionView _descView;

        private BADescriptionData _descData;
        
        private Zoomer _zoomer; 

        public void Init(
            Transform zoomParent,
            BADescriptionView descView,
            BAAnimationSettings settings)
        {
            _trans = transform;
            _normalPosition = _trans.localPosition;
            _normalScale = _trans.localScale;

            _descView = descView;

            _zoomer = new Zoomer(
                settings,
                _trans,
                zoomParent,
                _normalPosition,
                _normalScale
            );
        }
    
        public void InstantReset()
        {
            _zoomer.Reset();

            if (_descData.abilityData != null)
            {
                _descView.HideAbility(_descData);
            }
        }

        public void SetData(BADescriptionData descData)
        {
            // Equal data is ignored, so repeated calls with the same ability neither reset the
            // zoom nor hide its description.
            if (descData.AreEqual(_descData))
            {
                return;
            }

            InstantReset();

            _descData = descData;
        }

        public void ShowDescription()
        {
            if (isZoomed)
            {
                _descView.ShowAbility(_descData);
            }
        }
    
        public void HideDescription()
        {
            if (isZoomed)
            {
                _descView.HideAbility(_descData);
            }
        }

        public void Zoom()
        {
            if (isZoomed)
            {
                return;
            }
            
            _descView.ShowAbility(_descData);
            _zoomer.StartAnimation(true);
        }
        
        public void Unzoom()
        {
            if (!isZoomed)
            {
                return;
            }
		    	
            _descView.HideAbility(_descData);
            _zoomer.StartAnimation(false);
        }
    }
}
