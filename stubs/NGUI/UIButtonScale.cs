// Stand-in for NGUI's UIButtonScale: marks a button that would scale when pressed; nothing is drawn.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
