/*
 * Polls falarLaranjo.horaDeIr each frame. Once it is set, three timers run. After 30 s this
 * NavMeshAgent heads to alvin. After 49 s fog end and far clip drop to 7. After 50 s the flag is
 * cleared and this object is deactivated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class irEmbora : MonoBehaviour {
	NavMeshAgent agent;
	public Transform alvin;
	public GameObject laranje;
	falarLaranjo falaLaranjo;
	public Camera cam;

	IEnumerator Sair(float time){
		yield return new WaitForSeconds(time);
		agent.destination = alvin.position;
	}

	IEnumerator Escuro(float time){
				yield return new WaitForSeconds (time);
		RenderSettings.fogEndDistance = 7f;
		cam.farClipPlane = 7f;
	}

	IEnumerator atrasoLimixo(float time){
		yield return new WaitForSeconds (time);
		falaLaranjo.horaDeIr = false;
		gameObject.SetActive (false);
	}
	void Start () {
		agent = GetComponent<NavMeshAgent> ();
		// laranje must carry a falarLaranjo component, because its horaDeIr field is read every
		// frame.
		falaLaranjo = laranje.GetComponent<falarLaranjo> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (falaLaranjo.horaDeIr)
		{
			StartCoroutine(Sair(30f));
			StartCoroutine (Escuro (49f));
			StartCoroutine (atrasoLimixo (50f));
		}
		
	}
}
