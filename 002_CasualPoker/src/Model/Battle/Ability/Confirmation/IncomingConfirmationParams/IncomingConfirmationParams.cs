/*
 * Parameters received for an ability confirmation step. The base type is always valid, while card
 * selection is valid only when at least one card may be chosen.
 */
using CasualPoker.Model.Battle.Ability.Confirmation;

namespace CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams
{
	public class BaseInConfirmationParams
	{
		public readonly EConfirmationType type;


		public BaseInConfirmationParams(EConfirmationType type)
		{
			this.type = type;
		}

		public virtual bool isValid
		{
			get { return true; }
		}
	}

	public class BaseSelectCardsInParams : BaseInConfirmationParams
	{
		public readonly int countMax;
		public readonly int countMin;

		public readonly ConfirmationCards cards;


		/// <summary>
		/// The argument order is countMax before countMin, the reverse of the field assignments
		/// below.
		/// </summary>
		public BaseSelectCardsInParams(EConfirmationType type, ConfirmationCards cards, int countMax, int countMin) : base(type)
		{
			this.countMin = countMin;
			this.countMax = countMax;

			this.cards = cards;
		}

		public override bool isValid
		{
			get { return countMax > 0; }
		}
	}
}
