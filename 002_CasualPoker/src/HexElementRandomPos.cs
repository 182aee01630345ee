/*
 * Places this object at one local position picked at random from Positions, once at Start.
 */
using UnityEngine;

public class HexElementRandomPos : MonoBehaviour
{
    public Vector3[] Positions;

    private void Start()
    {
        RandomPosition();
    }

    private void RandomPosition()
    {
        int randomIndex = Random.Range(0, Positions.Length);
        transform.localPosition = Positions[randomIndex];
    }
}
