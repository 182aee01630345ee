/*
 * Shows news and update notices as info modals. A notice is shown when it is new or of type must.
 * Update notices offer Update and, unless they are mandatory, Later; plain news gets one button
 * with its own label. Shown notices wait in a queue, so each button press resolves the oldest one.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers.News;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Modal;
using CasualPoker.View.Windows.RateUs;
using NorleTia.Utils;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class NewsView : IRestartListener, CasualPoker.Logic.Controllers.News.INewsView
	{
		private const string KEY_UPDATE = "ET_UPDATE";

		private const string KEY_LATER = "ET_LATER";

		private readonly Queue<NewsInfo> _infos;

		private readonly NewsController _controller;

		public NewsView(NewsController controller)
		{
			_controller = controller;
			_infos = new Queue<NewsInfo>();
			_controller.OnNewsRecieved += NewsHandler;
			_controller.OnUpdateRecieved += ShowNews;
		}

		public void CheckNews()
		{
			_controller.RequestNews();
		}

		public void Restart()
		{
			_infos.Clear();
		}

		private void NewsHandler(List<NewsInfo> infos)
		{
			foreach (NewsInfo info in infos)
			{
				ShowNews(info);
			}
		}

		private void ShowNews(NewsInfo info)
		{
			// flag marks an update notice, meaning any type other than no.
			bool flag = info.type != NewsInfo.EType.no;
			// A must notice passes this check even when it is not new, which lets it be shown
			// again after Update is pressed.
			if (!info.isNew && info.type != NewsInfo.EType.must)
			{
				return;
			}
			_infos.Enqueue(info);
			ModalData modalData = new ModalData(info.text, info.header);
			if (flag)
			{
				modalData.AddButton(new ModalData.ButtonData(OnUpdateClick, Locale.GetText(KEY_UPDATE), ModalData.ButtonData.EButType.Confirm));
				if (info.type != NewsInfo.EType.must)
				{
					modalData.AddButton(new ModalData.ButtonData(OnShowComplete, Locale.GetText(KEY_LATER), ModalData.ButtonData.EButType.Discard));
				}
			}
			else
			{
				modalData.AddButton(new ModalData.ButtonData(OnShowComplete, Locale.GetText(info.buttonLabel), ModalData.ButtonData.EButType.Confirm));
			}
			PokerWinUtils.OpenInfoModalWindow(modalData);
		}

		private void OnShowComplete()
		{
			_infos.Dequeue();
		}

		private void OnUpdateClick()
		{
			NewsInfo info = _infos.Dequeue();
			if (info.type == NewsInfo.EType.must)
			{
				// A mandatory notice is scheduled to reopen half a second later, and the store
				// page opens in either case.
				Singleton<Timer>.instance.AddDelayCall(delegate
				{
					ShowNews(info);
				}, 0.5f);
			}
			URLUtil.OpenURL(RateUsViewController.GetMarketURL());
		}
	}
}
