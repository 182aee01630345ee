/*
 * Gives this object one local rotation picked at random from Rotations, once at Start.
 */
using System;
using UnityEngine;

public class HexGridRandomRotation : MonoBehaviour
{
    public Quaternion[] Rotations;

    private void Start()
    {
        RandomRotation();
    }

    private void RandomRotation()
    {
        // Qualified because System also has a Random class.
        var randomIndex = UnityEngine.Random.Range(0, Rotations.Length);
        transform.localRotation = Rotations[randomIndex];
    }
}
