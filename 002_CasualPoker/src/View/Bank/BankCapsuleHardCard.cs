/*
 * A capsule bank card with serialized hard-value label and table references. Its SetCard runs the
 * base setup, then logs a warning.
 */
using UnityEngine;


using CasualPoker.Model.Bank;

namespace CasualPoker.View.Bank
{
	public class BankCapsuleHardCard : BankCapsuleCard
	{
		[SerializeField] protected UILabel _hardValue;
		[SerializeField] protected UITable _hardTable;

		public override void SetCard(Model.Bank.BankCard bc)
		{
			base.SetCard(bc);
            Debug.LogWarning("TODO: v3. Delete BankCapsuleHardCard and prefabs.");
        }
	}
}
