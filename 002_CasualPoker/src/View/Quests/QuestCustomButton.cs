/*
 * Shows an extra action button on a quest slot, but only for unfinished quests whose class type is
 * a social-group join type. GetButtonBehaviour picks a nested ButtonBehaviour, which supplies the
 * button text and the click action. When no behaviour applies, the whole view is hidden and clicks
 * do nothing.
 */
using CasualPoker.Model.Quests;
using CasualPoker.Social;
using CasualPoker.View.Social;
using UnityEngine;

namespace CasualPoker.View.Quests
{
    public class QuestCustomButton : MonoBehaviour 
    {
        private const string FB_QUEST_TYPE = "GroupFBJoin";
        private const string VK_QUEST_TYPE = "GroupVKJoin";
        private static readonly string[] SOCIAL_GROUPS_QUESTS = { FB_QUEST_TYPE, VK_QUEST_TYPE };
        
        [SerializeField] protected GameObject _allView;
        [SerializeField] protected UILabel _buttonText;

        private ButtonBehaviour _buttonBehaviour;
        
        public void UpdateView(Quest data)
        {
            _buttonBehaviour = GetButtonBehaviour(data);
            _allView.SetActive(_buttonBehaviour != null);
            if (_buttonBehaviour != null)
                _buttonText.text = _buttonBehaviour.GetButtonText();
        }

        public void OnButtonClick()
        {
            if (_buttonBehaviour != null)
                _buttonBehaviour.OnButtonClick();
        }

        /// <summary>
        /// Completed quests get no button. A social-group quest gets a SocialGroupBB, and every
        /// other type gets none.
        /// </summary>
        private ButtonBehaviour GetButtonBehaviour(Quest data)
        {
            if (data.isCompleted)
                return null;
            if (IsSocialGroupQuest(data))
                return new SocialGroupBB(data.classType == VK_QUEST_TYPE ? SNNames.vk : SNNames.fb);
            return null;
        }

        private bool IsSocialGroupQuest(Quest data)
        {
            return ArrayHelper.Exists(SOCIAL_GROUPS_QUESTS, data.classType);
        }
        
        /// <summary>
        /// Base for per-quest-type behaviours. Supporting another quest type means adding a
        /// subclass and returning it from GetButtonBehaviour.
        /// </summary>
        private abstract class ButtonBehaviour
        {
            public abstract void OnButtonClick();

            public abstract string GetButtonText();
        }

        private class SocialGroupBB : ButtonBehaviour
        {
            private readonly SNNames _socialNet;

            public SocialGroupBB(SNNames sn)
            {
                _socialNet = sn;
            }

            public override void OnButtonClick()
            {
                SocialGroupVisiting.HandleGroupButtonClick(_socialNet);
            }

            public override string GetButtonText()
            {
                return Locale.GetText("ET_VISIT");
            }
        }
    }
}
