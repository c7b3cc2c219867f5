/*
 * Holds two public Transform references, big and small, assigned elsewhere.
 */
using UnityEngine;

public class islandcon : MonoBehaviour {

    public Transform big;
    public Transform small;

}
