/*
 * Turns one JSON macro into tutorial commands with some values filled in per call. The constructor
 * reads the named arguments, each naming one or more command indices and key/index paths into that
 * command's data. It then parses the commands and records each argument's default from its first
 * path. GetCommands writes either a supplied value or the default at every path of every argument.
 * It returns the same list, changed in place, so each call overwrites what the previous call
 * wrote.
 */
namespace CasualPoker.Logic.Tutor.Macros
{
	using System.Collections.Generic;
	using System.Linq;
	using NorleTia;
	using CasualPoker.Dto.Response.Utils;
	using CasualPoker.Logic.Tutor.Scenario;
	using TinyJSON;

	public class TMacro
	{
		//name + path to sub values in commands
		private Dictionary<string, Argument[]> _argumentPaths;
		/// <summary>
		/// One default per argument, read once from the value at its first path before any call
		/// changes the data.
		/// </summary>
		private Dictionary<string, Variant> _defValues;
		private List<TScenarioParseData.CommandJson> _commands;

		public TMacro(ProxyObject json)
		{
			ParseArguments(json);
			_commands = TScenarioParseData.ParseCommandsArr(json["commands"] as ProxyArray);
			InitDefValues();
		}

		public List<TScenarioParseData.CommandJson> GetCommands(Dictionary<string, object> arguments, bool strictArguments)
		{
			if (arguments == null)
			{
				arguments = new Dictionary<string, object>();
			}

			if (strictArguments)
			{
				// Names the macro does not declare are only logged; the loop below walks declared
				// names, so such values are ignored.
				var mismatch = arguments.Keys.Except(_argumentPaths.Keys);
				foreach (var mi in mismatch)
				{
					Log.Error("[TMacro] string arguments mismatch:" + mi);
				}
			}
			
			foreach (var defValuePair in _defValues)
			{
				Variant val = defValuePair.Value;
				// A supplied value replaces the default; for example, an int 3 becomes a JSON
				// number, and any other non-Variant becomes its string form.
				if (arguments.TryGetValue(defValuePair.Key, out object obj))
				{
					val = GetVariantFromObj(obj);
				}

				Argument[] arPath = _argumentPaths[defValuePair.Key];
				foreach (var ar in arPath)
				{
					// The walk stops one step short so the last path part can be used as a key or
					// index into its parent; a path ["a", 0] sets element 0 of data["a"].
					int pathLn = ar.path.Count - 1;
					Variant parent = _commands[ar.command].data;

					for (int prtIndex = 0; prtIndex < pathLn; prtIndex++)
					{
						parent = GetChild(parent, ar.path[prtIndex]);
					}

					SetChild(parent, ar.path[pathLn], val);
				}
			}

			return _commands;
		}

		private void ParseArguments(ProxyObject json)
		{
			_argumentPaths = new Dictionary<string, Argument[]>();
			ProxyObject argumentsJson = json["arguments"] as ProxyObject;


			var argumentList = new List<Argument>();

			//parse arguments
			foreach (KeyValuePair<string, Variant> argumentPair in argumentsJson)
			{
				argumentList.Clear();
				//parse one or multiple paths
				if (argumentPair.Value is ProxyObject)
				{
					// A single path may be given as an object; an array gives several paths, and
					// all of them receive the same value.
					argumentList.Add(ParseArgument(argumentPair.Value as ProxyObject));
				}
				else
				{
					ProxyArray arJson = argumentPair.Value as ProxyArray;
					for (int i = 0; i < arJson.Count; i++)
					{
						argumentList.Add(ParseArgument(arJson[i] as ProxyObject));
					}
				}

				_argumentPaths.Add(argumentPair.Key, argumentList.ToArray());
			}
		}

		private void InitDefValues()
		{
			_defValues = new Dictionary<string, Variant>();
			//get default values from the first path of each argument
			foreach (var arPair in _argumentPaths)
			{
				// Here the walk runs the full length, reading the value itself rather than its
				// parent; only the first path is used.
				Argument ar = arPair.Value[0];
				Variant parent = _commands[ar.command].data;

				for (int prtIndex = 0; prtIndex < ar.path.Count; prtIndex++)
				{
					parent = GetChild(parent, ar.path[prtIndex]);
				}

				_defValues.Add(arPair.Key, parent);
			}
		}

		private struct Argument
		{
			public int command;
			public ProxyArray path;
		}

		private static Argument ParseArgument(ProxyObject oneArgJson)
		{
			return new Argument()
			{
				command = CommonParseUtils.AsInt(oneArgJson["command"]),
				path = oneArgJson["path"] as ProxyArray
			};
		}

		private static Variant GetChild(Variant parent, Variant pathPart)
		{
			if (parent is ProxyObject)
			{
				// Objects are indexed by the part's string form and arrays by its integer value;
				// any other node gives null.
				return parent[pathPart.ToString()];
			}

			if (parent is ProxyArray)
			{
				return parent[CommonParseUtils.AsInt(pathPart)];
			}

			return null; //not found
		}

		private static void SetChild(Variant parent, Variant pathPart, Variant value)
		{
			// A parent that is neither an object nor an array is left unchanged.
			if (parent is ProxyObject)
			{
				parent[pathPart.ToString()] = value;
			}

			if (parent is ProxyArray)
			{
				parent[CommonParseUtils.AsInt(pathPart)] = value;
			}
		}

		private static Variant GetVariantFromObj(object o)
		{
			if (o == null)
			{
				return null;
			}

			if (o is Variant)
			{
				return o as Variant;
			}

			// Only boxed ints become numbers; other numeric types, such as float, fall through and
			// are stored as strings.
			if (o is int)
			{
				return new ProxyNumber((int) o);
			}

			//if not a number - store as string by default
			return new ProxyString(o.ToString());
		}
	}
}
