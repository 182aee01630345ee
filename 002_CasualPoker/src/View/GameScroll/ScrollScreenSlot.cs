/*
 * Scroll slot that holds one instantiated content prefab; enabling or disabling the slot toggles
 * only that content object, so Init must run before isEnabled is used.
 */
using Scroll;
using UnityEngine;

namespace CasualPoker.View.GameScroll {
public class ScrollScreenSlot : BaseNGUISlot {

    private GameObject _content;

    public override bool isEnabled
    {
        get { return _content.activeSelf; }
        set { _content.SetActive( value ); }
    }

    public void Init( Transform contentPrefab ) {
        var content = transform.AddChildSimple( contentPrefab );
        _content = content.gameObject;
    }
}
}
