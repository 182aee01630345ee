/*
 * Displays a money or experience amount with a counting label. Set records which kind was shown,
 * and StartCounter animates the label only for those two kinds; any other resource type just logs
 * an error.
 */
using CasualPoker.Model.Res;
using CasualPoker.View.Common;
using CasualPoker.View.SceneViews.Common;
using UnityEngine;


namespace CasualPoker.View.Bonus.Capsules
{
	public class CapsuleMyResourceView : MonoBehaviour
	{
		[SerializeField]
		protected ResourceComponent resComponent;

		[SerializeField]
		protected CounterLabel label;

		private EResource _resource;
		
		public void Set(Resource res)
		{
			_resource = res.res;
			switch (res.res)
			{
				case EResource.money: {
					MoneyResource money = res as MoneyResource;
					resComponent.ShowMoney(money.money, true);
					label.SetValue(money.money.value);
				} break;

				case EResource.exp: {
					ExpResource exp = res as ExpResource;
					resComponent.ShowExp(exp.amount);
					label.SetValue(exp.amount);
				} break;

				default : {
					Debug.LogError("[CapsuleMyResourceView] unexpected res type: " + res.res);
				} break;
			}
		}

		/// <summary>
		/// Example: after Set with money, StartCounter(100, 250, 1f) counts the label from 100 to
		/// 250; after an unsupported type it does nothing.
		/// </summary>
		public void StartCounter(long from, long to, float time)
		{
			if (_resource == EResource.money || _resource == EResource.exp)
			{
				label.StartCount(from, to, time);
			}
		}
	}
}
