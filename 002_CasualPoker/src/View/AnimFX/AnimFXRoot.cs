/*
 * Runs named animation effects on an Animator. Each item lists nodes, the prefabs to spawn under
 * them, and the animator triggers to set. AnimFXNode children register themselves by GameObject
 * name at Awake. RunItem instantiates any prefabs not yet spawned under the bound nodes, rebinds
 * the animator if anything new appeared, then sets the item's triggers. Each prefab asset is
 * instantiated at most once per root.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

namespace CasualPoker.View.AnimFX
{
	[RequireComponent(typeof(Animator))]
	public class AnimFXRoot : MonoBehaviour
	{
		[System.Serializable]
		public class NodeDesc
		{
			public string name;
			public GameObject[] prefabs;

			[System.NonSerialized]
			internal AnimFXNode node;

			internal bool Bind(AnimFXRoot root)
			{
				// A descriptor whose AnimFXNode never registered is skipped, and its prefabs are
				// not spawned.
				if (node == null)
				{
					return false;
				}

                bool result = false;
				foreach (var prefab in prefabs)
				{
                    // The call comes before || so every prefab is tried even after one succeeds;
                    // result becomes true if any was new.
                    result = root.InstantiatePrefab(prefab, node.transform) || result;
				}
                return result;
			}
		}

		[System.Serializable]
		public class ItemDesc
		{
			public string name;
			public NodeDesc[] nodes;
			public string[] triggers;


			internal bool BindNodes(AnimFXRoot root)
			{
                bool result = false;
				foreach (var node in nodes)
				{
                    result = node.Bind(root) || result;
				}
                return result;
			}

			internal void Run(AnimFXRoot root)
			{
				foreach (var trigger in triggers)
				{
					root.animator.SetTrigger(trigger);
				}
			}
		}

		[SerializeField]
		protected ItemDesc[] _items;

		[SerializeField]
		protected string _defaultState = "Default";

		private Animator _animator;

		public Animator animator
		{
			get
			{
				if (_animator == null)
				{
					_animator = GetComponent<Animator>();
				}
				return _animator;
			}
		}

		public bool isDefaultState
		{
            get
            {
                // Checks layer 0 only; an empty default name yields false.
                return !string.IsNullOrEmpty(_defaultState) && animator.GetCurrentAnimatorStateInfo(0).IsName(_defaultState);
            }
		}


		#region API
		public void RunItem(string name)
		{
			// Unknown names are ignored; with duplicate names, the first item wins.
			var item = _items.FirstOrDefault((i) => i.name == name);
			if (item != null)
			{
				if (item.BindNodes(this))
				{
					// Rebind runs only after new objects appear under the animator, so its
					// animations pick them up.
					animator.Rebind();
				}
				item.Run(this);
			}
		}

		public void Reset()
		{
			animator.Rebind();
			if (!string.IsNullOrEmpty(_defaultState))
			{
			    // The default state name doubles as a trigger name, so the Animator needs a
			    // trigger with that name.
			    animator.SetTrigger(_defaultState);
			}
		}
		#endregion


		#region Internal
		internal void RegisterNode(AnimFXNode node)
		{
			foreach (var desc in _items)
			{
				foreach (var n in desc.nodes)
				{
					// Matched by GameObject name. One node can bind to descriptors in several
					// items, and a later node with the same name replaces an earlier one.
					if (n.name == node.name)
					{
						n.node = node;
					}
				}
			}
		}
		#endregion


		#region Private
		private HashSet<GameObject> _instantiatedPrefabs = new HashSet<GameObject>();

		// return true if was instantiated
        private bool InstantiatePrefab(GameObject prefab, Transform transform)
		{
			// Keyed by the prefab asset, so a prefab listed for two nodes is spawned only under
			// the first one processed.
			if (!_instantiatedPrefabs.Contains(prefab))
			{
				_instantiatedPrefabs.Add(prefab);
				GameObject.Instantiate<GameObject>(prefab, transform);
                return true;
			}
            return false;
		}
		#endregion


		private void Start()
		{
			Reset();
		}
	}
}
