using NorleTia.WinSystem;
using CasualPoker.View.SceneViews.MainMenu;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.GameScroll
{
	/// <summary>
	/// Управляет анимацией закрепленного на сцене контроллера, так-же управляет выключением и включением экрана над всем в зависимости от показываемого окна,
	/// Окна привязаны через инспектор в массиве _overWindowTypes 
	/// </summary>
	public class UpperPanelWindowController : MonoBehaviour
	{
		[SerializeField]
		protected EWindowType[] _overWindowTypes;
		
		[SerializeField]
		protected EWindowType[] _onlyDustWindows;
		
		[SerializeField]
		protected CasualPoker.View.Permanent.OverBlackoutView _overView;
		
		[SerializeField]
		protected TopPanel _topPanel;
		
		private void Start()
		{
			Singleton<WinManager>.instance.OnWindowOpened += OnWindowOpened;
			Singleton<WinManager>.instance.OnWindowClosed += OnWindowClosed;
		}
		
		/// <summary>
		/// Unsubscribes from the same singleton it subscribed to in Start, so a destroyed
		/// controller gets no more window callbacks.
		/// </summary>
		private void OnDestroy()
		{
			Singleton<WinManager>.instance.OnWindowOpened -= OnWindowOpened;
			Singleton<WinManager>.instance.OnWindowClosed -= OnWindowClosed;
		}
		
		
		/// <summary>
		/// Вызывается когда окно открыто менеджером
		/// </summary>
		private void OnWindowOpened(WindowType wt)
		{
			UpdateVisibility();
		}
		
		/// <summary>
		/// Вызывается когда окно улетает на закрытие
		/// </summary>
		private void OnWindowClosed(WindowType wt)
		{
			UpdateVisibility();
		}
		
		/// <summary>
		/// Nothing happens while the window manager still has requests ready to show. The overlay
		/// is only rearranged once the queue settles, not once for every window in a burst.
		/// </summary>
		private void UpdateVisibility()
		{
			if (Singleton<WinManager>.instance.HasAnyReadyToShowRequests())
			{
				return;
			}
			
			bool isOver = IsShouldBeOver();
			// Reparenting and the top panel mode change only when the on-top state flips. Screen
			// visibility below is refreshed on every call.
			if (_overView.isOverBlackout != isOver)
			{
				if (isOver)
				{
					// переносим на топ
					_overView.ShowOverBlackout();

					// если текущее окно из списка _onlyDustWindows, то скрываем монетки и кристалы
					if(IsOnlyDust())
					{
						// показываем только урну
						_topPanel.ShowOnlyDust();
					} 
					else
					{
						// показываей всё
						_topPanel.ShowAll();
					}
                }
				else
				{
					// возвращаем обратно
					_overView.ReturnToPrevParent();
					_topPanel.ShowAll();
                }
            }

			// With no active window the overlay is visible but not on top. With an active window
			// it is visible only when that window is listed in _overWindowTypes.
			_overView.SetVisibleOnScreen(IsVisibleOnScreen());
		}
		
		
		/// <summary>
		/// Проверяет что активное окно это только наличие урны и кодов поверх всего
		/// </summary>
		private bool IsOnlyDust()
		{
			var activeWindow = Singleton<WinManager>.instance.GetActiveWindow();
			if (activeWindow == null)
			{
				return false;
			}
			
			var windowType = PokerWindowType.Convert(activeWindow.windowType);
			var isExists = ArrayHelper.Exists(_onlyDustWindows, windowType);
			return isExists;
		}

		/// <summary>
		/// Проверяет должно-ли перекрытие быть сверху
		/// </summary>
		private bool IsShouldBeOver()
		{
			var activeWindow = Singleton<WinManager>.instance.GetActiveWindow();
			if (activeWindow == null)
			{
				return false;
			}
			
			var windowType = PokerWindowType.Convert(activeWindow.windowType);
			var isOver = ArrayHelper.Exists(_overWindowTypes, windowType);
			return isOver;
		}

		/// <summary>
		/// Проверяет должен-ли быть отображен затемняющий экран над всем. Если активного окна нет, он отображается,
		/// иначе отображается только при открытом окне из массива _overWindowTypes
		/// </summary>
		/// <returns><c>true</c>, если экран должен быть отображен, <c>false</c> иначе.</returns>
		private bool IsVisibleOnScreen()
		{
			var activeWindow = Singleton<WinManager>.instance.GetActiveWindow();
			if (activeWindow == null)
			{
				return true;
			}
			
			return IsShouldBeOver();
		}
	}
}
