/*
 * Clicking this object while the cursor is over it and the player is within 4 units starts a
 * one-time sequence. The click is accepted only while txt is shown. It plays Som, stops the music,
 * hides txt and sets horaDeIr, which irEmbora polls. After 30 s the NavMeshAgent walks to alvo.
 * After 49 s the timed sound plays, limaun and trigger are destroyed, the level-1 objects, keys
 * and text appear, and this object is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.UI;
public class falarLaranjo : MonoBehaviour {
	private bool mousein;
	private float dist;
	public GameObject player, limaun, objLvl1, horror, trigger;
		public GameObject chave1Lvl1, chave2Lvl1, txtObjs, chave3Lvl1;
		public AudioSource Som, Musica;
	public bool horaDeIr;
	NavMeshAgent agent;
		public Transform alvo;
		public GameObject txt;
		public AudioSource SoundSource;

	void Start () {
		agent = GetComponent<NavMeshAgent> ();
	}

	IEnumerator Sair(float time){
		yield return new WaitForSeconds(time);
		agent.destination = alvo.position;
	}


	IEnumerator EscuroSomDeletar(float time){
		yield return new WaitForSeconds (time);
		SoundSource.Play ();
		Destroy (limaun);
		Destroy (trigger);
		horror.SetActive (true);
		objLvl1.SetActive (true);
		chave1Lvl1.SetActive (true);
		chave2Lvl1.SetActive (true);
			chave3Lvl1.SetActive (true);
			txtObjs.SetActive (true);
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		dist = Vector3.Distance(player.transform.position, this.transform.position);
		// Requiring txt.activeSelf and then hiding txt on the same click keeps a second click from
		// starting the coroutines again.
		if (mousein && dist <= 4f && Input.GetMouseButtonDown(0) && txt.activeSelf)
				{
						Som.Play ();
						Musica.Stop ();
						txt.SetActive (false);
				StartCoroutine(Sair(30f));
						horaDeIr = true;
						// Both delays run from the click, so the teardown happens 19 s after the
						// walk to alvo begins.
						StartCoroutine(EscuroSomDeletar (49f));

				}
	}
		void OnMouseEnter()
		{
				mousein = true;
		}

		void OnMouseExit()
		{
				mousein = false;
		}
}
