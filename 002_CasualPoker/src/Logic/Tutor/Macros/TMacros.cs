/*
 * Builds one TMacro for each named entry of a JSON object and returns a macro's commands by name,
 * with strict argument checking on by default.
 */
namespace CasualPoker.Logic.Tutor.Macros
{
	using System.Collections.Generic;
	using CasualPoker.Logic.Tutor.Scenario;
	using TinyJSON;

	public class TMacros
	{
		private Dictionary<string, TMacro> _macros;

		public TMacros(ProxyObject json)
		{
			_macros = new Dictionary<string, TMacro>();

			foreach (var macrosPair in json)
			{
				ProxyObject macrosJson = macrosPair.Value as ProxyObject;
				TMacro oneMacro = new TMacro(macrosJson);
				_macros.Add(macrosPair.Key, oneMacro);
			}
		}

		public List<TScenarioParseData.CommandJson> CreateMacrosCommands(string macrosName,
			Dictionary<string, object> arguments = null, bool strictArguments = true)
		{
			// An unknown macro name throws KeyNotFoundException from the dictionary indexer.
			TMacro macros = _macros[macrosName];
			return macros.GetCommands(arguments, strictArguments);
		}
	}
}
