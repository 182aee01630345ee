/*
 * Holds one integer amount per money type in a dictionary, where a missing type reads as zero.
 * AddValue and SubValue adjust amounts in place with no lower bound. IsMoneyEnough compares a
 * required amount against the held one.
 */
using System.Collections.Generic;

namespace CasualPoker.Model
{
  public class ComplexMoneyData
  {
    private readonly Dictionary<MoneyData.EType, int> _values;

    public ComplexMoneyData()
    {
      _values = new Dictionary<MoneyData.EType, int>();
    }

    /// <summary>
    /// Returns the live dictionary itself, so a caller that changes it changes this object.
    /// </summary>
    public Dictionary<MoneyData.EType, int> values { get { return _values; } }

    public int dust { get { return GetValue(MoneyData.EType.dust); } }
    public int soft { get { return GetValue(MoneyData.EType.soft); } }

    public bool IsMoneyEnough(MoneyData md)
    {
      return IsMoneyEnough(md.type, md.value);
    }

    public bool IsMoneyEnough(MoneyData.EType type, int value)
    {
      return GetValue(type) >= value;
    }

    /// <summary>
    /// Clears first, so types absent from other are dropped rather than kept.
    /// </summary>
    public void CopyFrom(ComplexMoneyData other)
    {
      _values.Clear();
      foreach (KeyValuePair<MoneyData.EType, int> kvp in other.values)
      {
        _values.Add(kvp.Key, kvp.Value);
      }
    }

    public ComplexMoneyData Clone()
    {
      ComplexMoneyData clone = new ComplexMoneyData();
      clone.CopyFrom(this);
      return clone;
    }

    public void Reset()
    {
      _values.Clear();
    }


    public void SetValue(MoneyData pd)
    {
      _values[pd.type] = pd.value;
    }

    /// <summary>
    /// A missing type starts from zero: adding 30 soft to an empty object stores 30, and adding it
    /// again gives 60.
    /// </summary>
    public void AddValue(MoneyData pd)
    {
      int val;
      if (_values.TryGetValue(pd.type, out val))
      {
        val += pd.value;
        _values[pd.type] = val;
      }
      else
      {
        _values.Add(pd.type, pd.value);
      }
    }

    /// <summary>
    /// Adds the negated amount, so subtracting 20 soft from an empty object stores -20; nothing
    /// stops a balance going below zero.
    /// </summary>
    public void SubValue(MoneyData pd)
    {
      AddValue(new MoneyData(-pd.value, pd.type));
    }

    /// <summary>
    /// An absent type gives 0, so IsMoneyEnough with a required value of 0 or less is true even
    /// when the type was never set.
    /// </summary>
    public int GetValue(MoneyData.EType type)
    {
      int val;
      if (_values.TryGetValue(type, out val))
      {
        return val;
      }
      return 0;
    }

    
    public override bool Equals(object obj)
    {
      ComplexMoneyData md = obj as ComplexMoneyData;
      if (md != null)
      {
        return EqualHelper.AreEqualDict(_values, md._values);
      }
      return false;
    }

    public override int GetHashCode()
    {
      return _values.Count;
    }

    public override string ToString()
    {
      return string.Format("[ComplexMoneyData: dust={1}, soft={2}]", values, dust, soft);
    }
  }
}
