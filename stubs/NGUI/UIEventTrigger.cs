// Stand-in for NGUI's UIEventTrigger: marks an object that reacts to UI events; nothing is drawn.
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
}
