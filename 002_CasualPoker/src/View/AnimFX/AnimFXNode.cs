/*
 * On Awake, registers with the nearest AnimFXRoot up its hierarchy, so the root can place prefabs
 * under this object by name.
 */
using UnityEngine;

namespace CasualPoker.View.AnimFX
{
	public class AnimFXNode : MonoBehaviour
	{
		void Awake ()
		{
			var root = gameObject.GetComponentInParent<AnimFXRoot>();
			if (root != null)
			{
				root.RegisterNode(this);
			}
		}
	}
}
