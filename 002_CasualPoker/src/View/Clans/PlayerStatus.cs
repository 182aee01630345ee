/*
 * Shows a player's presence. It is hidden when there is no status; otherwise exactly one of the
 * offline, online and playing markers is active, and the offline one is labelled with the time
 * since the last action.
 */
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model;
using UnityEngine;

namespace CasualPoker.View.Clans
{
    public class PlayerStatus : MonoBehaviour
    {
        private const string OFFLINE_KEY = "ET_OFFLINE";

        #region PROTECTED FIELDS

        [SerializeField]
        protected GameObject offline;

        [SerializeField]
        protected GameObject online;

        [SerializeField]
        protected GameObject playing;

        [SerializeField]
        protected UILabel offlineLabel;

        #endregion

        #region PUBLIC METHODS

        public void SetState(CasualPoker.Model.PlayerStatus ps)
        {
            var isNull = ps == null || ps.isNull;
            gameObject.SetActive(!isNull);
            // A null status and one flagged isNull are treated the same: the whole object is
            // hidden.
            if (isNull) return;

            offline.SetActive(!ps.isOnline);

            if (!ps.isOnline)
            {
                SetLastOnlineTime(ps.sinceLastAction);
            }

            online.SetActive(ps.isOnline && !ps.isPlaying);
            playing.SetActive(ps.isOnline && ps.isPlaying);
        }

        #endregion
        
        #region PRIVATE METHODS
        
        private void SetLastOnlineTime(int sec)
        {
            // Joins the localized offline text with the time since the last action, given in
            // seconds.
            offlineLabel.text = string.Format("{0} {1}", Locale.GetText(OFFLINE_KEY), LocalizationHelper.GetFormatTime(sec, true, 2));
        }

        #endregion
    }
}
