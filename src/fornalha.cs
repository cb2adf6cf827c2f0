 /*
  * Drives a three-stage loop tracked by naite. Clicking this object within 10 units works only
  * when objCounter.count equals the current stage's target: 5, 8 or 12. That click zeroes the
  * count, shows faire, plays Som and, 5 s later, CaboFaire moves to the next stage. A stage change
  * swaps the active lar and object group, shows a stage text for 3 s, and sets fog end and camera
  * far clip to 12, 20 or 100. The last stage shows the final objects and stops Chuva. objCounter,
  * obj and jumpscare read naite to choose their targets and resets.
  */
 using UnityEngine;
using System.Collections;

public class fornalha : MonoBehaviour {
	objCounter objScript;
	public GameObject counter, player;
	public GameObject chaveLvl2, faire;

	/// <summary>
	/// Goes from 1 to 2 to 3 only inside CaboFaire, and stays at 3 after the last stage.
	/// </summary>
	public int naite = 1;
	public GameObject objsLvl1,objsLvl2, objsLvl3, lar1, lar2, lar3, faseTxt,fase2Txt,fase3Txt;
		public GameObject chave1Lvl3, chave2Lvl3, mulgar, larFinal, larFinalTxt;
		public Camera cam;
	/// <summary>
	/// Recorded in Start so each new stage places its lar back at its scene position, wherever it
	/// moved earlier.
	/// </summary>
	private Vector3 lar2_pos_inicial,lar3_pos_inicial;
	public AudioSource Som, Chuva;
		private float dist;
		private bool mousein;
	void Start () {
		objScript = counter.GetComponent<objCounter> ();
			lar2_pos_inicial = lar2.transform.position;
			lar3_pos_inicial = lar3.transform.position;
	}

		IEnumerator faseTxtTime(float time){
				yield return new WaitForSeconds (time);
				faseTxt.SetActive (false);
		}

		IEnumerator fase2TxtTime(float time){
				yield return new WaitForSeconds (time);
				fase2Txt.SetActive (false);
		}

			IEnumerator fase3TxtTime(float time){
				yield return new WaitForSeconds (time);
				fase3Txt.SetActive (false);
		}

		/// <summary>
		/// naite changes only here, so the branch taken is the stage the click completed. The count
		/// was zeroed at the click, so no second stage can match while this waits.
		/// </summary>
		IEnumerator CaboFaire(float time){
				yield return new WaitForSeconds (time);
		if (naite == 1) {
						Som.Stop ();
						naite = 2;
						chaveLvl2.SetActive (true);
						lar2.transform.position = lar2_pos_inicial;
						lar1.SetActive (false);
						lar2.SetActive (true);
						chaveLvl2.SetActive (true);
						objsLvl1.SetActive (false);
						objsLvl2.SetActive (true);
						faseTxt.SetActive (true);
						StartCoroutine (faseTxtTime (3f));
						faire.SetActive (false);
						// Fog end and far clip are set to the same value, so objects are drawn
						// only as far as the fog reaches.
						RenderSettings.fogEndDistance = 12f;
						cam.farClipPlane = 12f;
				}
		else if(naite == 2){

						Som.Stop ();
						naite = 3;
						chave1Lvl3.SetActive (true);
						chave2Lvl3.SetActive (true);
						lar3.transform.position = lar3_pos_inicial;
						lar2.SetActive (false);
						lar3.SetActive (true);
						chave1Lvl3.SetActive (true);
						chave2Lvl3.SetActive (true);
						objsLvl2.SetActive (false);
						objsLvl3.SetActive (true);
						fase2Txt.SetActive (true);
						StartCoroutine (fase2TxtTime (3f));
				RenderSettings.fogEndDistance = 20f;
				cam.farClipPlane = 20f;
						mulgar.SetActive (true);
						faire.SetActive (false);
				}
		else if(naite == 3){
						Som.Stop ();
						lar3.SetActive (false);
						fase3Txt.SetActive (true);
						StartCoroutine (fase3TxtTime (3f));
						RenderSettings.fogEndDistance = 100f;
					cam.farClipPlane = 100f;
						mulgar.SetActive (false);
						larFinal.SetActive (true);
						larFinalTxt.SetActive (true);
			
						Chuva.Stop ();
				}
		}

		void Update ()
		{
				dist = Vector3.Distance (transform.position, player.transform.position);

				// count is a float compared with ==. It only changes by whole steps of +1 in obj,
				// or is reset to 0, so the exact match holds.
				if (mousein && dist <= 10f) {
						if (Input.GetMouseButtonDown (0)) {
								// The three checks are separate ifs. Once one matches, count is 0,
								// so the others cannot also match on the same click.
								if (objScript.count == 5f && naite == 1) {
										faire.SetActive (true);
										objScript.count = 0f;
										StartCoroutine (CaboFaire (5f));
										Som.Play ();
								}
								if (objScript.count == 8f && naite == 2) {
										faire.SetActive (true);
										objScript.count = 0f;
										StartCoroutine (CaboFaire (5f));
										

										Som.Play ();
								}
								if (objScript.count == 12f && naite == 3) {
										faire.SetActive (true);
										objScript.count = 0f;
										StartCoroutine (CaboFaire (5f));
										

										Som.Play ();
					// Deactivating counter also stops objCounter's Update, which lives on that
					// object.
					counter.SetActive (false);
								}
						}
				}
		}


		void OnMouseEnter ()
		{
			mousein = true;

		}
	
		void OnMouseExit ()
		{
			mousein = false;
		}
}
