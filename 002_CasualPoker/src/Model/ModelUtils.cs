/*
 * Gives a shallow list copy in which null input returns null and the elements themselves are
 * shared.
 */
using System.Collections;
using System.Collections.Generic;


namespace CasualPoker.Model
{
  public static class ModelUtils
  {
    public static List<T> CloneList<T>(IList<T> list)
    {
      if(list == null)
      {
        return null;
      }
      return new List<T>(list);
    }
  }
}
