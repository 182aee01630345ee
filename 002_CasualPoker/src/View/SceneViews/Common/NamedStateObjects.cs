/*
 * Switches groups of GameObjects by state name. Setting current turns off every object listed in
 * any state, then turns on the objects of the state whose name matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Common
{
    public class NamedStateObjects : MonoBehaviour
    {
	    [System.Serializable]
	    public class State
	    {
		    public string name;
		    public GameObject[] onObjects;
	    }


	    [SerializeField]
	    protected State[] _states;

	    private string _current;


	    public string current
	    {
		    get { return _current; }
		    set
		    {
			    _current = value;

			    // Everything is cleared first, so an object listed in several states ends up on if
			    // the current state lists it.
			    foreach (var o in GetAllObjects())
			    {
				    o.SetActive(false);
			    }
			    
			    foreach (var o in GetCurrentObjects())
			    {
				    o.SetActive(true);
			    }
		    }
	    }
	    
	    private IEnumerable<GameObject> GetAllObjects()
	    {
		    foreach (var state in _states)
		    {
			    foreach (var o in state.onObjects)
			    {
				    yield return o;
			    }
		    }
	    }

	    private GameObject[] GetCurrentObjects()
	    {
		    // The first state with a matching name wins; if none matches, First throws
		    // InvalidOperationException after all objects were already turned off.
		    var state = _states.First(s => s.name == _current);
		    return state.onObjects;
	    }
    }
}
