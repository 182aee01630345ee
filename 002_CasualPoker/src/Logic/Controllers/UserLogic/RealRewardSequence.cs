/*
 * Keeps the client's reward sequence in step with the server. RequestActual asks for the list and
 * ResponseHandler replaces it. ReceiveReward sends a claim only when the base class allows it.
 * SetUser must be called before experience changes can unlock anything; after that, each exp
 * change marks reachable not_ready items as ready. A server reply that still shows an already
 * received item as ready is set back to received.
 */
namespace CasualPoker.Logic.Controllers.UserLogic
{
	using UnityEngine;
	using System.Collections.Generic;
	using CasualPoker.Model;
	using CasualPoker.Model.RewardSequences;
	using CasualPoker.Dto.Response;
	using CasualPoker.Dto.Request;

	public class RealRewardSequence : RewardSequence
	{
		private readonly ICommandDispatcher _dispatcher;
		private User _user;
		/// <summary>
		/// Ids that were marked received in the list held before the latest reply; rebuilt on each
		/// reply and used only to correct stale ready states.
		/// </summary>
		private HashSet<int> _receivedItems;

		public RealRewardSequence(ICommandDispatcher cd) : base()
		{
			_receivedItems = new HashSet<int>();
			this._dispatcher = cd;
			_dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.RewardSequence,
				this.ResponseHandler);
		}

		public void SetUser(User u)
		{
			_user = u;
			_user.ExpChangedEvent += UserOnExpChangedEvent;
		}

		public override void RequestActual()
		{
			_dispatcher.SendCommand(new BaseRequestDto(CommandType.EServerCommand.RewardSequence));
		}

		public override bool ReceiveReward(int id)
		{
			bool canGetReward = base.ReceiveReward(id);
			if (canGetReward)
			{
				GenericRequestDto request =
					new GenericRequestDto(CommandType.EServerCommand.RewardSequenceReceive);
				request.SetParam("idBonus", id);
				_dispatcher.SendCommand(request);
			}

			return canGetReward;
		}

		private void UserOnExpChangedEvent()
		{
			bool changed = false;
			for (int i = 0; i < _items.Length; i++)
			{
				RSItem item = _items[i];
				// The loop stops at the first item whose exp is above the user's. For example,
				// with item exp 100, 200, 300 and user exp 250, only the first two can become
				// ready.
				if (item.exp > _user.exp)
				{
					break;
				}

				if (item.state == RSItem.EState.not_ready)
				{
					item.state = RSItem.EState.ready;
					changed = true;
				}
			}

			if (changed)
			{
				CallChangedEvent();
			}
		}

		private void ResponseHandler(ResponseDto obj)
		{
			// Take the received ids from the old list before it is overwritten, so a reply can't
			// undo a received state already known here.
			_receivedItems.Clear();
			foreach (var item in _items)
			{
				if (item.state == RSItem.EState.received)
				{
					_receivedItems.Add(item.id);
				}
			}

			var resData = obj as RewardSequenceResponseDto;
			_items = resData.sequence;
			_nextRewardsExp = resData.nextExp;
			//SyncBugHotfix
			foreach (var item in _items)
			{
				if (item.state == RSItem.EState.ready
					&& _receivedItems.Contains(item.id))
				{
					Debug.LogWarning("[RealRewardSequence] sequence already received id: " + item.id);
					item.state = RSItem.EState.received;
				}
			}

			CallChangedEvent();
		}
	}
}
