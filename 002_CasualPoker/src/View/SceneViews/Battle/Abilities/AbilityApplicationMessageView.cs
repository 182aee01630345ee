/*
 * Shows an ability-apply error with an error sound for SHOW_TIME seconds, then hides it through a
 * delayed Timer call. A new message cancels the pending hide first, so it gets its full time.
 */
using CasualPoker.Audio;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities
{
    public class AbilityApplicationMessageView : MonoBehaviour
    {
        private const float SHOW_TIME = 3.0F;

        public UILabel message;

        public void Init()
        {
            HideLabelHandler();
        }

        private void OnDestroy()
        {
            Clear();
        }

        public void ShowMessage(string msg)
        {
            Clear();
            message.text = msg;
            message.cachedGameObject.SetActive(true);
            CPAudioController.PlayEvent(EEventTag.BattleAbilityApplyError);
            Singleton<Timer>.instance.AddDelayCall(HideLabelHandler, SHOW_TIME);
        }

        public void Clear()
        {
            HideLabelHandler();
            // Checked because Clear also runs from OnDestroy, when the Timer instance may already
            // be null.
            if (Singleton<Timer>.instance != null)
            {
                Singleton<Timer>.instance.Remove(HideLabelHandler);
            }
        }
        
        private void HideLabelHandler()
        {
            message.cachedGameObject.SetActive(false);
        }

    }
}
