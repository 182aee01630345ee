#region Using Statements
using UnityEngine;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Buttons
{
    public class ActionButtonView : MonoBehaviour
    {
        private const string SHOW = "Show";
        private const string HIDE = "Hide";
        private const string CLICK = "Click";

        [SerializeField]
        protected UILabel _label;
        [SerializeField]
        public Collider _collider;
        [SerializeField]
        protected Animator _animator;

        /// <summary>
        /// The data now shown; ButtonData.NULL means the button is meant to be hidden.
        /// </summary>
        protected ButtonData _butData;

        private string _curTrigger;
        private string _nextTrigger;
        private GameObject _gameObject;


        public bool buttonIsEnabled { set { _collider.enabled = value; } }
        /// <summary>
        /// True while a hide trigger is playing or waiting; UserActionButtons polls this to know
        /// when all hiding is done.
        /// </summary>
        public bool isHiding { get { return IsHideTrigger(_curTrigger) || IsHideTrigger(_nextTrigger); } }


        /// <summary>
        /// Must run before SetData, which uses the cached _gameObject and compares against
        /// _butData.
        /// </summary>
        public void Init()
        {
            _butData = ButtonData.NULL;
            _gameObject = gameObject;
            _gameObject.SetActive(false);
        }


        public virtual void SetData(ButtonData newButData)
        {
            // Null data replacing null data changes nothing, so no trigger is touched.
            if (newButData.isNull && _butData.isNull)
            {
                return;
            }

            // New data discards whatever trigger was waiting.
            _nextTrigger = null;

            if (newButData.isNull)
            {
                buttonIsEnabled = false;

                // If the show animation is still the current trigger, the button is switched off
                // at once instead of playing a hide.
                if (IsShowTrigger(_curTrigger))
                {
                    TurnOffButton();
                }
                else
                {
                    AddTriggerToTheQueue(GetHideTrigger());
                }
            }
            else
            {
                _label.text = newButData.actionLabel;
                buttonIsEnabled = true;

                // The show animation runs only when there was no data before, or the object was
                // switched off, for example by TurnOffButton; new data on a visible button just
                // replaces the label.
                if (_butData.isNull || !_gameObject.activeSelf)
                {
                    _gameObject.SetActive(true);
                    RunTrigger(GetShowTrigger());
                }
            }

            // Stored last, so the checks above compare against the old data.
            _butData = newButData;
        }


        private void TurnOffButton()
        {
            _curTrigger = null;
            _nextTrigger = null;
            _gameObject.SetActive(false);
        }


        protected virtual string GetHideTrigger()
        {
            return HIDE;
        }


        protected virtual bool IsHideTrigger(string trigger)
        {
            return trigger == HIDE;
        }


        protected virtual string GetShowTrigger()
        {
            return SHOW;
        }


        protected virtual bool IsShowTrigger(string trigger)
        {
            return trigger == SHOW;
        }


        protected virtual string GetClickTrigger()
        {
            return CLICK;
        }


        /// <summary>
        /// Deactivates only if the data is still null when the hide finishes; if SetData supplied
        /// new data meanwhile, the object stays active and a warning is logged.
        /// </summary>
        private void Anim_OnHideComplete()
        {
            HandleAnimationComplete();

            if (_butData.isNull)
            {
                TurnOffButton();
            }
            else
            {
                Debug.LogWarning("[ActionButtonView] Already has data");
            }
        }


        private void Anim_OnAnimationComplete()
        {
            HandleAnimationComplete();
        }


        /// <summary>
        /// The click trigger bypasses the queue and replaces whatever is playing.
        /// </summary>
        private void OnClick()
        {
            RunTrigger(GetClickTrigger());
            HandleClick();
        }


        /// <summary>
        /// Dropped while inactive or while a hide is queued. With nothing playing it runs at once;
        /// otherwise it replaces the queued trigger.
        /// </summary>
        protected void AddTriggerToTheQueue(string trigger)
        {
            if (!_gameObject.activeSelf)
            {
                return;
            }

            if (IsHideTrigger(_nextTrigger))
            {
                return;
            }

            if (_curTrigger == null)
            {
                RunTrigger(trigger);
                return;
            }
            _nextTrigger = trigger;
        }


        /// <summary>
        /// Different triggers: current is cleared and the queued one, if any, starts. Equal
        /// triggers, such as both null, only clear the queue; for a non-null pair the current
        /// trigger stays set.
        /// </summary>
        private void HandleAnimationComplete()
        {
            if (_nextTrigger != _curTrigger)
            {
                _curTrigger = null;
                if (_nextTrigger != null)
                {
                    RunTrigger(_nextTrigger);
                    _nextTrigger = null;
                }
            }
            else
            {
                _nextTrigger = null;
            }
        }


        private void ResetCurrentTrigger()
        {
            if (_curTrigger != null)
            {
                _animator.ResetTrigger(_curTrigger);
                _curTrigger = null;
            }
        }


        /// <summary>
        /// Resetting the previous trigger first keeps a still-unconsumed trigger from firing after
        /// the new one.
        /// </summary>
        private void RunTrigger(string trigger)
        {
            ResetCurrentTrigger();
            _curTrigger = trigger;
            _animator.SetTrigger(_curTrigger);
        }


        /// <summary>
        /// The collider is disabled before the callback runs, so the button takes no more clicks
        /// until new data enables it. Data with a null callback, such as ValueButtonData, does
        /// nothing here.
        /// </summary>
        protected virtual void HandleClick()
        {
            if (_butData.callback != null)
            {
                buttonIsEnabled = false;
                _butData.callback();

                CasualPoker.Audio.CPAudioController.PlayEvent(CasualPoker.Audio.EEventTag.BattleFcrTap);
            }
        }
    }
}
