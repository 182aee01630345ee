/*
 * Shows the current small and big blinds in a label and re-enables a change effect each time new
 * values are set.
 */
#region Using Statements
using CasualPoker.Logic.Controllers.Localization;
using UnityEngine;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Blinds
{
    public class BlindsView : MonoBehaviour
    {
        public UILabel blindsLabel;
        public GameObject blindsChangeEffect;


        public void Reset()
        {
            blindsChangeEffect.SetActive(false);
            blindsLabel.gameObject.SetActive(false);
        }


        public void Init()
        {
            blindsLabel.gameObject.SetActive(true);
        }


        public void SetBlinds(int smallBlind, int bigBlind)
        {
            // Turning the effect off first means every call re-enables it, even when it was
            // already active from an earlier change.
            blindsChangeEffect.SetActive(false);

            // Brings the label back in case Reset hid it and Init has not run since.
            if (!blindsLabel.gameObject.activeSelf)
            {
                blindsLabel.gameObject.SetActive(true);
            }

            blindsLabel.text = LocalizationHelper.GetProgressString(smallBlind, bigBlind);
            blindsChangeEffect.SetActive(true);
        }
    }
}
