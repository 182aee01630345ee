/*
 * Base for tutorial commands that act on an Animator. It reads a scene path from transformPath,
 * finds that object at start, and passes its Animator to the subclass's UpdateAnimator before
 * finishing. If either the object or the Animator is missing, it logs an error and ends the
 * command with FatalError.
 */
namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	using UnityEngine;
	using TinyJSON;

	public abstract class TAnimatorCommand : TCommand
	{
		private string _transformPath;

		protected abstract void UpdateAnimator(Animator an);

		public TAnimatorCommand(TutorContext context, ProxyObject data) : base(context, data)
		{
		}

		protected override void Parse(ProxyObject data)
		{
			base.Parse(data);

			//load and transform data for current commands
			_transformPath = (string) data["transformPath"];
		}

		protected override void StartInternal()
		{
			var go = GameObject.Find(_transformPath);

			if (go == null)
			{
				Debug.LogError("[TSetAnimatorEnable] can't find game object: " + _transformPath);
				FatalError();
			}
			else
			{
				var an = go.GetComponent<Animator>();
				if (an != null)
				{
					UpdateAnimator(an);
					Finish();
				}
				else
				{
					Debug.LogError("[TSetAnimatorEnable] animation is null");
					FatalError();
				}
			}
		}

		protected override void ClearAll()
		{
		}
	}
}
