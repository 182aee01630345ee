using System;
using System.Text.RegularExpressions;
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.Model.Events;
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.View.Windows;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CasualPoker.View.Leagues.LeagueFinishing
{
	/// <summary>
	/// Окно с анимацией и анонсом перемещения лиги.
	/// 
	/// Сообщениями анимации являются строковые типы. Во время обработки сообщений Rebind и Update переводят анимацию в первоначальное состояние,
	/// сообщения $same и $up являются взаимоисключающими. Так-же тут идёт обращение к состоянию анимации через флаг $isPromotionArrow.
	/// 
	/// </summary>
	public class LeagueChangeWindow : PokerBaseWindow
	{
		private const float ICON_MOVE_TIME = 0.5f;
		private const Ease ICON_MOVE_EASE = Ease.InOutQuad;
		
		private const string BOOL_IS_PROMOTION_ARROW = "isPromotionArrow";
		private const string TRIGGER_SAME_MATERIAL = "same";
		private const string TRIGGER_SAME_EVERYTHING = "sameEverything";
		private const string TRIGGER_UP_LEAGUE = "up";
		private const string TRIGGER_DOWN_LEAGUE = "down";
		private const string TRIGGER_RESET = "reset";
		
		[SerializeField]
		protected Animator _animator;
		
		[SerializeField]
		protected PrefabIcon _oldIcon;
		
		[SerializeField]
		protected PrefabIcon _newIcon;
		
		[SerializeField]
		protected UILabel _newTitle;
		
		[SerializeField]
		protected LeagueChangeIconParticles _iconParticles;
		
		private Regex _iconNameRegex;
		private LeagueChangeWindowInfo _info;

		protected override EWindowType pokerWindowType
		{
			get
			{
				return EWindowType.LeagueChange;
			}
		}
		
		public override bool canBeClosedWithBackButton
		{
			get
			{
				return false;
			}
		}

		public override bool isNeedToUseBlur
		{
			get
			{
				return false;
			}
		}

		public override bool isInvisibleBlackout
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Both icons are cleared before their ids are set, so nothing from a previous showing
		/// stays on them.
		/// </summary>
		protected override void onShow(BaseWindowInfo info)
		{
			base.onShow(info);

			_info = info as LeagueChangeWindowInfo;
			
			// сброс состояния старой иконы
			_oldIcon.ClearIcon();
			_newIcon.ClearIcon();
			
			_oldIcon.SetId(_info.oldLeague.id);
			ModifyIconName(_oldIcon.icon);
			
			_newIcon.SetId(_info.newLeague.id);
			ModifyIconName(_newIcon.icon);
			
			_newTitle.text = _info.newLeague.title;

			_iconParticles.AddParticles(_newIcon.icon.transform);
			
			AnimateIcon(_info.startIconPosition);
			
			// event dispatcher обновляется раньше, чем аниматор обращается к скриптам, тем самым, мы можем подготовить анимацию до первого обновления
			SingletonBehaviour<EventDispatcher>.instance.OnLateUpdate += OnLateUpdate;
		}

		/// <summary>
		/// Runs only once, because it unsubscribes itself. Trigger choice: "none" progress gives
		/// sameEverything. Otherwise an unchanged league type gives same, and a changed type gives
		/// up or down by progress. isPromotionArrow is true for any up move, including one within
		/// the same type.
		/// </summary>
		private void OnLateUpdate()
		{
			// подготовка анимации перед первым обновлением
			
			// определяем анимацию
			string trigger;

			bool isPromotionArrow = _info.leagueProgress == LeagueFinishEvent.LeagueData.EProgress.up;
			
			if (_info.leagueProgress == LeagueFinishEvent.LeagueData.EProgress.none)
			{
				// лига не перенесена вообще
				trigger = TRIGGER_SAME_EVERYTHING;
				CPAudioController.PlayEvent(EEventTag.LeaguePromotionSame);
			}
			else if (_info.oldLeague.type == _info.newLeague.type)
			{
				// лига перенесена, но не материал        
				trigger = TRIGGER_SAME_MATERIAL;
				CPAudioController.PlayEvent(EEventTag.LeaguePromotionSame);
			}
			else
			{
				// лига перенесена и изменен материал
				if (_info.leagueProgress == LeagueFinishEvent.LeagueData.EProgress.up)
				{
					// вверх
					trigger = TRIGGER_UP_LEAGUE;
					CPAudioController.PlayEvent(EEventTag.LeaguePromotionUp);
				}
				else
				{
					// вниз
					trigger = TRIGGER_DOWN_LEAGUE;
					CPAudioController.PlayEvent(EEventTag.LeaguePromotionDown);
				}
			}
			
			SingletonBehaviour<EventDispatcher>.instance.OnLateUpdate -= OnLateUpdate;

			// Применяем пре-установки
			_animator.Rebind();
			_animator.SetTrigger(TRIGGER_RESET);
			_animator.Update(Time.deltaTime);
			_animator.SetBool(BOOL_IS_PROMOTION_ARROW, isPromotionArrow);
			_animator.SetTrigger(trigger);
			
			Debug.LogFormat("old id: {2}, new id: {3}, trigger: {0}, isPromotionArrow: {1}", trigger, isPromotionArrow, _info.oldLeague.id, _info.newLeague.id);
		}
		
		/// <summary>
		/// The window opens and closes instantly. All visible motion comes from the animator and
		/// the icon tween.
		/// </summary>
		protected override IOpenCloseAnimation CreateOpenCloseAnimation()
		{
			// пустой open\close
			return new WindowEmptyAnimation();
		}
		
		/// <summary>
		/// Called by an animation event when the clip ends, and closes the window.
		/// </summary>
		[UsedImplicitly]
		private void OnAnimationRunComplete()
		{
			TryClose();
		}

		/// <summary>
		/// анимация перелетания иконки
		/// </summary>
		/// <param name="startPosition"></param>
		private void AnimateIcon(Vector3 startPosition)
		{
			// Kills any running move without completing it. The icon then snaps to the start
			// position handed over from the finish window and flies to the local origin in 0.5 s.
			_oldIcon.transform.DOKill(false);
			
			_oldIcon.transform.localPosition = startPosition;
			
			var t = _oldIcon.transform.DOLocalMove(Vector3.zero, ICON_MOVE_TIME);
			t.SetEase(ICON_MOVE_EASE);
		}

		/// <summary>
		/// убираем из имени иконки номер и суффикс (Clone)
		/// </summary>
		private void ModifyIconName(GameObject icon)
		{
			if (_iconNameRegex == null)
			{
				// имя содержит "нн(Clone)"
				_iconNameRegex = new Regex("\\d+\\(Clone\\)");
			}
			icon.name = _iconNameRegex.Replace(icon.name, string.Empty);
		}
	}
}
