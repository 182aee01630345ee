/*
 * Toggles two GameObject groups in opposite directions from one bool: true turns on _onObjects and
 * turns off _offObjects, and false does the reverse.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Common
{
    public class OnOffObjects : MonoBehaviour
    {
	    [SerializeField]
	    protected GameObject[] _onObjects;
	    
	    [SerializeField]
	    protected GameObject[] _offObjects;
	    
	    private bool _state;

	    public bool state
	    {
		    get { return _state; }
		    set
		    {
			    _state = value;
			    SetActiveObjects(_onObjects, value);
			    // Applied after the on group, so an object listed in both arrays ends with the off
			    // group's value.
			    SetActiveObjects(_offObjects, !value);
		    }
	    }


	    public static void SetActiveObjects(IEnumerable<GameObject> objects, bool state)
	    {
		    foreach (var o in objects)
		    {
			    o.SetActive(state);

			    // Each newly activated object that has a UITable gets its table repositioned.
			    if (state)
			    {
					var table = o.GetComponent<UITable>();

				    if (table != null)
				    {
					    table.Reposition();
				    }
			    }
		    }
	    }
    }
}
