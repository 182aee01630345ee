/*
 * Presents a poker hand name at the end of a round, either through animator triggers or placed
 * instantly. Show and ShowCombinationInTheCenter hide the titles and player name and show only the
 * combination at a fixed height. ShowInstant adds the winning-combination title and the winner's
 * name, while ShowRoundWinnerInstant shows only a title and the winner's name. Player names come
 * from the battle controller when one exists and are colored by side.
 */
using System;
using NorleTia;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Battle;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CasualPoker.View.SceneViews.Battle.Showdown
{
    public class CombinationAnimation : MonoBehaviour
    {
        /// <summary>
        /// Local Y positions for the labels: 0 for the user side, 800 for the opponent side, 400
        /// for the center, 1000 for the combination title and 400 for the winner title.
        /// </summary>
        private const int USER_COMBINATION_NAME_POS = 0;
        private const int OPP_COMBINATION_NAME_POS = 800;
        private const int CENTER_POS = 400;
        private const int TITLE_WIN_COMBINATION_POS = 1000;
        private const int TITLE_WINNER_POS = 400;
        private const string SHOW = "ShowCombination",
                             SHOW_INSTANT = "ShowCombinationInstant",
                             HIDE = "HideCombination",
                            WIN_COMBINATION_KEY = "ET_WIN_COMBINATION",
                            ROUND_WINNER_IS_KEY = "ET_ROUND_WINNER_IS";

        [SerializeField] protected GameObject _animObject;
        [SerializeField] protected Animator _animator;
        [SerializeField] protected UILabel _combinationName;
        [SerializeField] protected Transform _combinationFx;
        [SerializeField] protected UILabel _title;
        [SerializeField] protected UILabel _drawTitle;
        [SerializeField] protected UILabel _playerName;
        [SerializeField] protected BattleColorSettings _colorSettings;

        public void Show(ECombination c, bool isUser)
        {
            float posY = isUser ? USER_COMBINATION_NAME_POS : OPP_COMBINATION_NAME_POS;

            ShowCombination(c, posY);
        }

        public void ShowCombinationInTheCenter(ECombination c){
            ShowCombination(c, CENTER_POS);
        }
        
        public void Hide()
        {
            _animator.SetTrigger(HIDE);
        }

        /// <summary>
        /// A null isUser means a draw: the draw title shows, the player name hides and the
        /// combination sits on the opponent line.
        /// </summary>
        public void ShowInstant(ECombination c, bool? isUser)
        {
            // Half the combined height of the combination and name labels, used to separate them.
            // Heights of 60 and 40 give 50.
            float deltaPosY = (_combinationName.height + _playerName.height) * .5f;

            _combinationName.gameObject.SetActive(true);
            _title.gameObject.SetActive(true);
            _title.text = Locale.GetText(WIN_COMBINATION_KEY);
            _title.transform.SetPosY(TITLE_WIN_COMBINATION_POS);
            _drawTitle.gameObject.SetActive(!isUser.HasValue);
            SetPlayer(isUser);
            _animObject.SetActive(true);

            if (isUser.HasValue)
            {
                // The ternary adds the delta only on the opponent branch. With a delta of 50, the
                // user's name is at 0 and the combination at -50, while the rival's name is at 850
                // and the combination at 800, so the pair keeps the same 50 gap either way.
                _playerName.transform.SetPosY(isUser.Value ? USER_COMBINATION_NAME_POS : OPP_COMBINATION_NAME_POS + deltaPosY);

                float posY = isUser.Value ? USER_COMBINATION_NAME_POS - deltaPosY : OPP_COMBINATION_NAME_POS;
                _combinationName.transform.SetPosY(posY);
                _combinationFx.SetPosY(posY);
            }
            else
            {
                _combinationName.transform.SetPosY(OPP_COMBINATION_NAME_POS);
                _combinationFx.SetPosY(OPP_COMBINATION_NAME_POS);
            }
            
            if (!_animator.isInitialized)
            {
                //to force reinitialize Animator, because it may be drawable later
                _animator.Rebind();
            }
            
            SetCombinationName(c);
            _animator.SetTrigger(SHOW_INSTANT);
        }

        /// <summary>
        /// Fires no animator trigger. The title and name are offset by half their heights to either
        /// side of 400.
        /// </summary>
        public void ShowRoundWinnerInstant(bool isUser)
        {
            _animObject.SetActive(true);
            _title.gameObject.SetActive(true);
            _title.text = Locale.GetText(ROUND_WINNER_IS_KEY);
            _title.transform.SetPosY(TITLE_WINNER_POS + _title.height * .5f);
            _drawTitle.gameObject.SetActive(false);
            _combinationName.gameObject.SetActive(false);
            SetPlayer(isUser);
            _playerName.transform.SetPosY(CENTER_POS - _playerName.height * .5f);
        }

        /// <summary>
        /// Turns the whole animation object off at once, whereas Hide only fires a trigger.
        /// </summary>
        public void HideInstant()
        {
            _animObject.SetActive(false);
        }

        /// <summary>
        /// The title, draw title and player name are hidden first, so labels left over from an
        /// instant display do not stay visible.
        /// </summary>
        private void ShowCombination(ECombination c, float posY)
        {
            _title.gameObject.SetActive(false);
            _drawTitle.gameObject.SetActive(false);
            _playerName.gameObject.SetActive(false);
            _animObject.SetActive(true);
            _combinationName.gameObject.SetActive(true);
            _combinationName.transform.SetPosY(posY);
            _combinationFx.SetPosY(posY);

            if (!_animator.isInitialized)
            {
                //to force reinitialize Animator, because it may be drawable later
                _animator.Rebind();
            }
            
            SetCombinationName(c);
            _animator.SetTrigger(SHOW);
        }

        /// <summary>
        /// A null flag hides the name label and leaves its text and color as they were.
        /// </summary>
        private void SetPlayer(bool? isUser)
        {
            _playerName.gameObject.SetActive(isUser.HasValue);
            if (isUser.HasValue)
            {
                bool isUserWinner = isUser.Value;
                
                // Literal names used when there is no logic controller or no battle controller.
                string wName = isUserWinner ? "<UserName>" : "<Rival>";
                if (MainViewController.instance.mainLogicController != null)
                {
                    Logic.Controllers.IBattleController battleController =
                        MainViewController.instance.mainLogicController.battleController;
                    if (battleController != null)
                    {
                        wName = isUserWinner ? battleController.user.name : battleController.rival.name;
                    }
                }

                _playerName.text = wName;
                // The winning side decides the color: the user color for the user, the opponent
                // color otherwise.
                _playerName.color = isUserWinner ? _colorSettings.userColor : _colorSettings.opponentColor;
            }
        }

        private void OnHideComplete()
        {
            _animObject.SetActive(false);
        }

        private void SetCombinationName(ECombination c)
        {
            _combinationName.text = LocalizationHelper.GetCombinationName(c);
        }
    }
}
