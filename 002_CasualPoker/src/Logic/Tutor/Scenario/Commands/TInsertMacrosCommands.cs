/*
 * Scenario entry that only carries macro data: the name, the arguments and the strictArguments
 * flag, all read through public properties. Starting it as a step always throws.
 */
using System;
using System.Collections.Generic;
using TinyJSON;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TInsertMacrosCommands : TCommand
	{
		private string _macrosName;
		private Dictionary<string, object> _arguments;
		private bool _strictArguments;

		public string macrosName => _macrosName;
		public Dictionary<string, object> arguments => _arguments;
		public bool strictArguments => _strictArguments;

		public TInsertMacrosCommands(TutorContext c, ProxyObject data) : base(c, data) {}

		protected override void Parse(ProxyObject data)
		{
			base.Parse(data);

			_macrosName = (string) data["macrosName"];
			_strictArguments = CasualPoker.Dto.Response.Utils.CommonParseUtils.GetValueSave<bool>(data, "strictArguments");

			bool useScenarioArguments = CasualPoker.Dto.Response.Utils.CommonParseUtils.GetValueSave<bool>(data, "useScenarioArguments");
			if (useScenarioArguments)
			{
				// Null arguments mark that useScenarioArguments was set; otherwise the arguments
				// form a dictionary, which stays empty when "argumets" is missing.
				_arguments = null;
			}
			else
			{
				_arguments = new Dictionary<string, object>();
				ProxyObject args = data["argumets"] as ProxyObject;
				if (args != null)
				{
					foreach (var pair in args)
					{
						_arguments.Add(pair.Key, pair.Value);
					}
				}
			}
		}

		protected override void StartInternal()
		{
			throw new Exception("[TInsertMacrosCommands] macros should be inserted before scenario started. In the TActiveScenario class.");
		}

		protected override void ClearAll() {}
	}
}
