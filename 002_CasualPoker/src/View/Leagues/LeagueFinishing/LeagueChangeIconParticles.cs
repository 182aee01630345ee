/*
 * Attaches particle effects to a league icon and registers their renderers with the icon's two
 * UISortBehaviour components. In-front prefabs go to the sorter flagged isInFrontSorting, and
 * behind prefabs go to the other one.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Leagues.LeagueFinishing
{
	public class LeagueChangeIconParticles : MonoBehaviour
	{
		[SerializeField]
		protected Transform[] _inFrontParticlesPrefabs;
		
		[SerializeField]
		protected Transform[] _behindParticlesPrefabs;
		
		public void AddParticles(Transform iconParent)
		{
			var components = iconParent.GetComponents<UISortBehaviour>();
			// Expects at least two sort behaviours on iconParent. If the first one is not the
			// in-front sorter, the second is taken as the in-front one.
			var sb1 = components[0].isInFrontSorting ? components[0] : components[1];
			var sb2 = components[0].isInFrontSorting ? components[1] : components[0];
			
			AddParticles(iconParent, sb1, _inFrontParticlesPrefabs);
			AddParticles(iconParent, sb2, _behindParticlesPrefabs);
		}
		
		private static void AddParticles(Transform iconParent, UISortBehaviour sb, Transform[] prefabs)
		{
			var allRenderers = new List<Renderer>();
			
			foreach (var prfx in prefabs)
			{
				var t = GameObjectUtils.AddChildSimple(iconParent, prfx, true, false);
				t.name = prfx.name;
				t.localPosition = prfx.localPosition;
				
				// Includes inactive children, so renderers that are switched on later are sorted
				// too.
				var renderers = t.GetComponentsInChildren<Renderer>(true);
				allRenderers.AddRange(renderers);
			}
			
			sb.AddRenderers(allRenderers);
		}
	}
}
