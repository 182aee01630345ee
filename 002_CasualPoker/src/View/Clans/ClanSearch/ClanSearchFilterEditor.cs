/*
 * Panel for editing clan search criteria: minimum and maximum member pickers, a minimum league
 * picker and an "only available" switch. Init builds these pickers from prefabs and hides the
 * panel. Show activates the panel on a clone of the given filter, copies the clone into the
 * controls and plays the open animation. Apply writes the controls back into the clone, raises
 * ApplyEvent with it and closes the panel. Reset resets the clone, refreshes the controls and
 * raises ResetEvent without closing. The filter passed to Show is only read, when it is cloned.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Common;
using CasualPoker.View.Windows;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanSearch
{
    public class ClanSearchFilterEditor : MonoBehaviour
    {
        [SerializeField] protected MoveAnimation.AnimParams _animParams;
        [SerializeField] protected LeftRightComponent _leftRightPrefab;
        [SerializeField] protected TextLeftRightComponent _textLeftRightPrefab;
        [SerializeField] protected Transform _minMembersParent;
        [SerializeField] protected Transform _maxMembersParent;
        [SerializeField] protected Transform _leagueSelectionParent;
        [SerializeField] protected SwitchComponent _switchPrefab;
        [SerializeField] protected Transform _onlyAvailableParent;
        [SerializeField] protected UIWidget _blackout;
        [SerializeField] protected Transform _moveObject;

        [SerializeField] protected UIWidget _customFilterAllView;
        /// <summary>
        /// Alpha given to the custom filter area while "only available" is on.
        /// </summary>
        [SerializeField] protected float _customFilterDisabledAlpha;

        private ClanSearchFilter _data;
        /// <summary>
        /// Gathered once in Init and toggled together with allTypes, so the custom filter controls
        /// cannot be clicked while they are dimmed.
        /// </summary>
        private Collider[] _allCustomColliders;

        private IOpenCloseAnimation _animation;
        private LeftRightComponent _minMembers;
        private LeftRightComponent _maxMembers;
        private TextLeftRightComponent _minLeague;
        /// <summary>
        /// Source list for the league picker; the filter stores the chosen league as an index into
        /// it.
        /// </summary>
        private League[] _leagues;
        private SwitchComponent _onlyAvailable;

        public event Action<ClanSearchFilter> ApplyEvent;
        public event Action<ClanSearchFilter> ResetEvent;

        /// <summary>
        /// Number of equal steps the member count range is split into.
        /// </summary>
        private const int MEMBERS_VALUES_COUNT = 5;

        public void Init(int clanMembersLimit, League[] leagues)
        {
            _leagues = leagues;
            
            // The slide and the blackout fade run together, and the fade uses the slide's
            // duration.
            _animation = new CompositeAnimation(
                    new MoveAnimation(_moveObject, _animParams),
                    new AlphaBackAnimation(_blackout, _animParams.animTime));

            _minMembers = _minMembersParent.AddChildSimple(_leftRightPrefab, true, false);
            // The min picker gets the step values without the limit, while the max picker gets one
            // extra last entry equal to the limit; both start at index 0.
            _minMembers.SetValues(GetMembersValues(clanMembersLimit, false), 0, false, false);
            _minMembers.IndexChanged += OnMinIndexChanged;
            _maxMembers = _maxMembersParent.AddChildSimple(_leftRightPrefab, true, false);
            _maxMembers.SetValues(GetMembersValues(clanMembersLimit, true), 0, false, false);
            _maxMembers.IndexChanged += OnMaxIndexChanged;

            _minLeague = _leagueSelectionParent.AddChildSimple(_textLeftRightPrefab, true, false);
            _minLeague.SetValues(_leagues, 0);

            _onlyAvailable = _onlyAvailableParent.AddChildSimple(_switchPrefab, true, false);
            _onlyAvailable.OnValueChange += OnOnlyAvailableValueChange;

            // Kept hidden until Show is called.
            gameObject.SetActive(false);

            // Passing true also collects colliders on children that are currently inactive.
            _allCustomColliders = _customFilterAllView.GetComponentsInChildren<Collider>(true);
        }

        private void OnMinIndexChanged()
        {
            // Both value arrays hold i * step at each index, so comparing indices compares values.
            // The min picker has 5 entries (0 to 4) and the max picker has 6, so min + 1 is always
            // a valid max index; moving min to 4 pushes max to 5, the full limit.
            if (_minMembers.curIndex >= _maxMembers.curIndex)
            {
                _maxMembers.SetCurIndex(_minMembers.curIndex + 1);
            }
        }

        private void OnMaxIndexChanged()
        {
            // Keeps min below max by setting min to max - 1. When max drops to 0 there is no lower
            // index, so min is set to 0 and the two become equal.
            if (_maxMembers.curIndex <= _minMembers.curIndex)
            {
                if (_maxMembers.curIndex == 0)
                {
                    _minMembers.SetCurIndex(0);
                }
                else
                {
                    _minMembers.SetCurIndex(_maxMembers.curIndex - 1);
                }
            }
        }
        
        private void OnDisable()
        {
            // OnDisable also runs when a parent is deactivated while this object is still
            // activeSelf. In that case the animation snaps to its closed state and the object is
            // deactivated, so the next Show starts from closed.
            if (gameObject.activeSelf)
            {
                _animation.ResetToCloseState();
                gameObject.SetActive(false);
            }
        }

        public void Show(ClanSearchFilter data)
        {
            gameObject.SetActive(true);
            // Edits go to a copy, so closing through the blackout leaves the caller's filter
            // unchanged.
            _data = data.Clone();
            UpdateView();
            _animation.Show();
        }

        public void Close()
        {
            _animation.Close(OnCloseAnimComplete);
        }

        [UsedImplicitly]
        public void OnApplyClick()
        {
            // Clicks that arrive before the first Show have no filter to write into and are
            // ignored.
            if (_data == null)
            {
                return;
            }
            UpdateData();
            ApplyEvent.Fire(_data);
            Close();
        }

        [UsedImplicitly]
        public void OnResetClick()
        {
            if (_data == null)
            {
                return;
            }
            _data.Reset();
            UpdateView();
            // Reset only refreshes the panel and notifies; it neither closes the panel nor starts
            // a search.
            ResetEvent.Fire(_data);
        }

        public void OnBlackoutClick()
        {
            Close();
        }

        private void OnCloseAnimComplete()
        {
            gameObject.SetActive(false);
        }

        private void OnOnlyAvailableValueChange(bool available)
        {
            // A switch that is on means only available clans, which is stored inverted as
            // allTypes.
            _data.allTypes = !available;
            UpdateView();
        }

        private void UpdateData()
        {
            _data.membersMin = _minMembers.curValue;
            _data.membersMax = _maxMembers.curValue;
            _data.allTypes = !_onlyAvailable.GetIsEnabled();
            // Member limits are stored as picker values, but the league is stored as a picker
            // index.
            _data.leagueMin = _minLeague.curIndex;
        }

        private void UpdateView()
        {
            // Stored member counts are mapped back to the nearest picker index, because a stored
            // value need not equal one of the steps.
            _minMembers.UpdateIndexToNearestValue(_data.membersMin);
            _maxMembers.UpdateIndexToNearestValue(_data.membersMax);
            _minLeague.SetValues(_leagues, _data.leagueMin);

            // The switch is set only when it disagrees with the data.
            if (_onlyAvailable.GetIsEnabled() == _data.allTypes)
            {
                _onlyAvailable.SetData(!_data.allTypes, true);
            }

            // The custom filter area is fully opaque and clickable only when allTypes is true.
            _customFilterAllView.alpha = _data.allTypes ? 1 : _customFilterDisabledAlpha;
            foreach (Collider col in _allCustomColliders)
            {
                col.enabled = _data.allTypes;
            }
        }

        private int[] GetMembersValues(int maxClanMembers, bool forMaxMembers)
        {
            // Integer division: a limit of 50 gives step 10, min values 0,10,20,30,40 and max
            // values 0,10,20,30,40,50. A limit of 52 also gives step 10, with a last max value of
            // 52. A limit under 5 gives step 0, so every entry is 0 except the max picker's last
            // one.
            int valueStep = maxClanMembers / MEMBERS_VALUES_COUNT;
            int length = MEMBERS_VALUES_COUNT;
            if (forMaxMembers)
            {
                ++length;
            }
            int[] ret = new int[length];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = i * valueStep;
            }
            if (forMaxMembers)
            {
                ret[ret.Length - 1] = maxClanMembers;
            }
            return ret;
        }
    }
}
