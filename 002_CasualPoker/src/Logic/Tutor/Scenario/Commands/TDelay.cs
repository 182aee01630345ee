/*
 * Waits for "delay" seconds through the shared Timer, then finishes. ClearAll removes the pending
 * call, so a stopped delay never finishes later.
 */
using TinyJSON;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TDelay : TCommand
	{
		private float _delay;

		public TDelay(TutorContext context, ProxyObject data) : base(context, data) {}

		/// <summary>
		/// Lets code build a delay without scenario JSON; the value goes through the same Parse
		/// path.
		/// </summary>
		public static TDelay Create(TutorContext context, float delay)
		{
			ProxyObject ph = new ProxyObject();
			ph["delay"] = new ProxyNumber(delay);

			return new TDelay(context, ph);
		}

		protected override void Parse(ProxyObject data)
		{
			base.Parse(data);
			_delay = (float) data["delay"];
		}

		protected override void StartInternal()
		{
			Timer.instance.AddDelayCall(OnDelayComplete, _delay);
		}

		protected override void ClearAll()
		{
			Timer.instance.Remove(OnDelayComplete);
		}

		private void OnDelayComplete()
		{
			Finish();
		}
	}
}
