/*
 * A scroll-list row for one player that shows rank, name and avatar. It raises ShowProfileEvent
 * with the stored player id when the profile is requested. Subclasses fill it through SetData.
 */
using CasualPoker.Model;
using CasualPoker.Social;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Common
{
    public class PlayerListSlot : Scroll.BaseNGUISlot
    {
        [SerializeField] protected GameObject content;
        [SerializeField] protected UILabel rank;
        [SerializeField] protected AvatarImage avatarSocial;
        [SerializeField] protected UILabel playerName;
        [SerializeField] protected GameObject selection;
        [SerializeField] protected GameObject bg;
        [SerializeField] protected UIButton profileButton;

        private int _userId;

        #region Properties

        public int userId
        {
            get { return _userId; }
        }

        /// <summary>
        /// Toggles only the content child, so the slot object itself stays active.
        /// </summary>
        public override bool isEnabled
        {
            get { return content.activeSelf; }
            set { content.SetActive(value); }
        }

        #endregion

        #region Public

        [UsedImplicitly]
        public void ShowProfile()
        {
            // Sends the id from the last SetData call, or 0 if SetData has not been called.
            ShowProfileEvent.Fire(_userId);
        }

        #endregion

        #region Protected

        protected void SetData(int rankIndex, BasePlayerData data, bool isUser)
        {
            _userId = data.id;

            // Odd ranks show the background, which stripes the rows: ranks 1 and 3 get it, rank 2
            // does not.
            bg.SetActive(rankIndex % 2 == 1);
            // Highlights the row when it belongs to the current user.
            selection.SetActive(isUser);

            playerName.text = data.name;
            profileButton.enabled = true;

            rank.text = rankIndex.ToString();
            avatarSocial.url = data.avatarUrl;
        }

        #endregion

        #region Events

        public event System.Action<int> ShowProfileEvent;

        #endregion
    }
}
