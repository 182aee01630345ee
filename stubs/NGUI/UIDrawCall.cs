// Stand-in for NGUI's UIDrawCall: a batch of drawn widgets; the stand-in draws nothing, so none is ever made.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public int renderQueue;
}
