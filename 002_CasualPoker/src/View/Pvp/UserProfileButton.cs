/*
 * Profile button that shows the avatar or a default image, toggles a social icon, and raises
 * OnUserProfileRequested from the UI-bound ShowProfile.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Pvp
{
    public class UserProfileButton : MonoBehaviour
    {
        public event Action OnUserProfileRequested;
        public ImageLoader avatar;
        public GameObject socialIcon;
        
        public void SetSocialIconVisibility(bool value)
        {
            socialIcon.SetActive(value);
        }

        public void ShowAvatar(string avatarUrl)
        {
            // A null or empty URL shows the default image instead of loading a photo.
            if (string.IsNullOrEmpty(avatarUrl))
                avatar.ShowDefaultImage();
            else
                avatar.LoadPhoto(avatarUrl);
        }

        [UsedImplicitly]
        public void ShowProfile()
        {
            OnUserProfileRequested.Fire();
        }
    }
}
