/*
 * Gives each EWindowType value one shared WindowType instance, named by the enum name and using
 * the enum's integer as priority. Because of this, Convert can recover the enum value by casting
 * the priority back. IsCurrentActiveWindow compares the manager's active window against that
 * shared instance. When no window is active, it returns true only for Undefined.
 */
using System.Collections.Generic;
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows
{
	public class PokerWindowType : WindowType
	{
		static Dictionary<EWindowType, PokerWindowType>  sTypes;

		PokerWindowType(EWindowType eType) : base(eType.ToString(), (int) eType) {}

		public static PokerWindowType Get(EWindowType eType)
		{
			if(sTypes == null) {
				sTypes = new Dictionary<EWindowType, PokerWindowType>();
			}

			PokerWindowType pt = null;
			if(!sTypes.TryGetValue(eType, out pt)) {
				pt = new PokerWindowType(eType);
				sTypes.Add(eType, pt);
			}

			return pt;
		}

		public static bool IsCurrentActiveWindow(EWindowType eType)
		{
			var aw = WinManager.instance.GetActiveWindow();

			return aw == null ? eType == EWindowType.Undefined : IsSameType( eType, aw.windowType );
		}

		public static bool IsSameType(EWindowType eType, WindowType winType)
		{
			return Get( eType ).Equals( winType );
		}

		public static EWindowType Convert(WindowType wt)
		{
			return ( EWindowType ) wt.priority;
		}
		
	}
	
}
