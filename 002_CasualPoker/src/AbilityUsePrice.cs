/// <summary>
/// Immutable cost of using an ability: an amount paid either in mana or in stack.
/// </summary>
public struct AbilityUsePrice
{
	public readonly int value;
	public readonly EType type;

	public AbilityUsePrice(int value, EType type)
	{
		this.value = value;
		this.type = type;
	}

	public static AbilityUsePrice Stack(int value)
	{
		return new AbilityUsePrice(value, EType.stack);
	}

	public static AbilityUsePrice Mana(int value)
	{
		return new AbilityUsePrice(value, EType.mana);
	}

	public bool IsNull()
	{
		// default(EType) is mana, so both NULL and new AbilityUsePrice() pass this test, while
		// Stack(0) does not.
		return value == 0 && type == EType.mana;
	}

	public override string ToString()
	{
		return string.Format("{0}={1}", type, value);
	}

	public static readonly AbilityUsePrice NULL = default(AbilityUsePrice);

	public enum EType 
	{
		mana,
		stack,
	}
}
