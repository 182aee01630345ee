/*
 * Shows a scrollable list of clan tops, either global or by country. Init must run first: it
 * stores the tops source, subscribes to its update event and creates the slot list. Show displays
 * cached tops at once when TryGetTops returns an array. Otherwise it opens a wait indicator and
 * requests that type. When the source reports new tops, only the type last requested is displayed.
 * Slots are reused through UpdateScrollGrid and filled by index from the stored array, and
 * clicking a slot opens that clan's profile.
 */
using System;
using System.Collections.Generic;
using NorleTia;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Model.Clans;
using CasualPoker.View.Clans;
using CasualPoker.View.Windows.PlayerProfile;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Windows.Ratings
{
	//------------------------------------------------------------------------
	public class ClanRatingsView : MonoBehaviour
	{
		[SerializeField]
		protected UIScrollView _scrollView;
		[SerializeField]
		protected UIGrid _grid;
		[SerializeField]
		protected ClanListSlot _slotPrefab;
		List<ClanListSlot>  _slots;
		ClanInfo[] _data;

		IClanTops _clanTops;
		ProfileParams _profileParams;
		/// <summary>
		/// Type last asked for. While it is undefined, as after Init or Hide, every tops report is
		/// ignored.
		/// </summary>
		ClanTopsType _waitTopsType;
		/// <summary>
		/// Closing action returned by WaitWindow.Show. It is non-null only while the indicator is
		/// up, and is called once and then cleared.
		/// </summary>
		Action _waitCallback;

		//------------------------------------------------------------------------
		public void Init(IClanTops ct, ProfileParams pp)
		{
			_clanTops = ct;
			_clanTops.GetTopsEvent += OnGetTopsEvent;

			_waitTopsType = ClanTopsType.undefined;

			_profileParams = pp;

			_slots = new List<ClanListSlot>();
		}

		//------------------------------------------------------------------------
		void OnDestroy()
		{
			ClearActive();
			
			if(_clanTops != null) {
				_clanTops.GetTopsEvent -= OnGetTopsEvent;
			}
		}

		public void ShowGlobal()
		{
			Show(ClanTopsType.global);
		}
		
		public void ShowLocal()
		{
			Show(ClanTopsType.country);
		}
		
		//------------------------------------------------------------------------
		public void Hide()
		{
			ClearActive();
			gameObject.SetActive( false );
		}

		//------------------------------------------------------------------------
		void Show(ClanTopsType ctt)
		{
			_waitTopsType = ctt;
			var arr = _clanTops.TryGetTops( ctt );
			if(arr == null) {
				// Asking again while waiting keeps one indicator. Example: ShowGlobal then
				// ShowLocal before any reply leaves one indicator, the wait type becomes country,
				// and a later global report is ignored.
				if(_waitCallback == null) {
					_waitCallback = WaitWindow.Show();
				}
				_clanTops.RequestTops( _waitTopsType );
			}
			else
				ShowClans( arr );
		}

		//------------------------------------------------------------------------
		void ClearActive()
		{
			ClearWaitCallback();
			// Resetting the type makes any reply that arrives after Hide or destruction do
			// nothing.
			_waitTopsType = ClanTopsType.undefined;
		}

		//------------------------------------------------------------------------
		void ClearWaitCallback()
		{
			if(_waitCallback != null) {
				_waitCallback();
				_waitCallback = null;
			}
		}

		//------------------------------------------------------------------------
		void OnGetTopsEvent(ClanTopsType clanTopsType)
		{
			if(_waitTopsType != clanTopsType) {
				return;
			}

			// The tops are re-read from the source's cache rather than passed in the event.
			var ci = _clanTops.TryGetTops(_waitTopsType);
			
			ShowClans(ci);
		}

		//------------------------------------------------------------------------
		void ShowClans(ClanInfo[] arr)
		{
			ClearWaitCallback();
			
			gameObject.SetActive( true );
			
			// Stored because OnSetDataCallback reads the clan for each slot from this array by
			// index.
			_data = arr;

			// arr.Length gives the number of rows, and the callbacks receive a slot with its
			// index. The same _slots list is passed on each call.
			_scrollView.UpdateScrollGrid(_grid, _slots, arr.Length, _slotPrefab, OnInitCallback, OnSetDataCallback);
		}
		
		//------------------------------------------------------------------------
		void OnSetDataCallback(int index, ClanListSlot clanListSlot)
		{
			clanListSlot.SetData( _data[index], index );
		}

		//------------------------------------------------------------------------
		void OnInitCallback(int index, ClanListSlot clanListSlot)
		{
			// Subscribed in the init callback, so each slot gets one handler.
			clanListSlot.ClickEvent += OnSlotClickEvent;
			// Zero-padded names, e.g. index 7 becomes "007", keep alphabetical order equal to
			// index order up to 999.
			clanListSlot.name = index.ToString( "D3" );

			clanListSlot.transform.SetLayerRecursively( gameObject.layer );
		}

		//------------------------------------------------------------------------
		void OnSlotClickEvent(ClanListSlot clanListSlot)
		{
			if(clanListSlot.data != null) {
				CasualPoker.View.Clans.Profile.ClanProfileWindowInfo.ShowAndClosePlayerProfile( clanListSlot.data.id, _profileParams );
			}
			else {
				Log.Error("[ClanRatingsView] null slot data");
			}
		}

	}
}
