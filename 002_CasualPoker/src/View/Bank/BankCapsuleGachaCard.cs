/*
 * A capsule bank card that adds no behavior beyond BankCapsuleCard.
 */
using UnityEngine;

using CasualPoker.Model.Bank;

namespace CasualPoker.View.Bank
{
	public class BankCapsuleGachaCard : BankCapsuleCard
	{
		public BankCapsuleGachaCard() : base()
		{
		}
    }
}
