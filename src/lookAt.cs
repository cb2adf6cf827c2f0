using UnityEngine;

/// <summary>
/// Turns this object every frame so it faces the player.
/// </summary>
public class lookAt : MonoBehaviour {
	public Transform player;

	// Update is called once per frame
	void Update () {
		transform.LookAt (player);
	}
}
