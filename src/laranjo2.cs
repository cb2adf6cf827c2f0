/*
 * Stops this NavMeshAgent while any camera sees its renderer, and sets its speed to 8 once no
 * camera does.
 */
using UnityEngine;
using UnityEngine.AI;
public class laranjo2 : MonoBehaviour {
	NavMeshAgent agent;
	void Awake () {
		agent = GetComponent<NavMeshAgent> ();
	}

	
	void OnBecameVisible () {
		agent.speed = 0;
	}

	void OnBecameInvisible()
	{
		agent.speed = 8;

	}
}
