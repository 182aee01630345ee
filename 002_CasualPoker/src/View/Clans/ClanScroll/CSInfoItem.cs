/*
 * A scroll item for plain clan events: it adds an author label to the base item's time, user name
 * and message, plus a button that requests the author's profile.
 */
using CasualPoker.Model.Clans.Events;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class CSInfoItem : CSItem
    {
        [SerializeField] protected CSAuthorLabel _authorLabel;
        
        protected override void UpdateView(ClanEvent data)
        {
            base.UpdateView(data);
            
            _authorLabel.UpdateLabel(data);
        }
        
        #region Event Handler
        
        public void OnClickViewAuthorProfile()
        {
            itemParams.itemEvents.SendViewAuthorProfile(this);
        }

        #endregion
    }
}
