/*
 * Holds a reference to a player object; its per-frame Update does nothing.
 */
using UnityEngine;

public class Mao : MonoBehaviour {
    public GameObject player;
	void Update () {
	}
}
