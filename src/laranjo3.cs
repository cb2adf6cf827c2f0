/*
 * Speeds this NavMeshAgent up to 13 while any camera sees its renderer, and slows it to 4 once no
 * camera does.
 */
using UnityEngine;
using UnityEngine.AI;
public class laranjo3 : MonoBehaviour {
	NavMeshAgent agent;
	void Awake () {
		agent = GetComponent<NavMeshAgent> ();
	}

	

	void OnBecameVisible () {

		agent.speed = 13;
	}

	void OnBecameInvisible()
	{
		agent.speed = 4;
			
	}
}
