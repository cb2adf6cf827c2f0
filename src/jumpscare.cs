/*
 * Touching a trigger named Laranjo, Laranjete2 or Laranjo3 shows the matching jumpscare image and
 * sound, hides that pursuer, freezes the first-person controller and zeroes objCounter. Two
 * seconds later the matching Jump coroutine shows the death screen and enables E to quit and R to
 * retry. Pressing R shows CarregarTela, and after 7 s Carregamento resets the player for the stage
 * in fornalha.naite. Start must record the starting positions before anything moves, because the
 * reset restores them.
 */
using UnityEngine;
using System.Collections;

public class jumpscare : MonoBehaviour {
	public GameObject jumpsImg1, jumpsImg2,jumpsImg3, lar, lar2, lar3,vela;
			public GameObject mortoImg, mortoTxt, sprMao;
			/// <summary>
			/// Where this object starts; Carregamento moves it back here on retry.
			/// </summary>
			Vector3 pos_inicial;
			/// <summary>
			/// Pursuer start positions, recorded in Start. On retry only the current stage's
			/// pursuer is moved back.
			/// </summary>
			Vector3 lar_pos_inicial;
				Vector3 lar2_pos_inicial;
				Vector3 lar3_pos_inicial;
				public AudioSource SoundSource1,SoundSource2,SoundSource3;
		UnityStandardAssets.Characters.FirstPerson.FirstPersonController fpc;
		public GameObject objsLvl1, objsLvl2, objsLvl3,counter, chaveMao;
		fornalha night;
		public GameObject CarregarTela;
		objCounter objScript;
		/// <summary>
		/// canQuit and canRetry are set together by the Jump coroutines and cleared together in
		/// Carregamento. pegarChave sets chaveNaMao when a key is taken.
		/// </summary>
		public bool canQuit, canRetry, chaveNaMao;
public GameObject fornalhaObj;
		/// <summary>
		/// Jump1, Jump2 and Jump3 differ only in which image and sound they stop. Each ends on the
		/// death screen with counter and vela hidden.
		/// </summary>
		IEnumerator Jump3 (float time){
				yield return new WaitForSeconds (time);
				jumpsImg3.SetActive (false);
				mortoImg.SetActive (true);
				mortoTxt.SetActive (true);
		SoundSource3.Stop ();
		canQuit = true;
		canRetry = true;
		objScript.count = 0;
			counter.SetActive (false);
			vela.SetActive (false);

		}
		IEnumerator Jump1 (float time){
				yield return new WaitForSeconds (time);
				jumpsImg1.SetActive (false);
				mortoImg.SetActive (true);
				mortoTxt.SetActive (true);
		SoundSource1.Stop ();
		canQuit = true;
		canRetry = true;
		objScript.count = 0;
		counter.SetActive (false);
			vela.SetActive (false);

		}
		IEnumerator Jump2 (float time){
				yield return new WaitForSeconds (time);
				jumpsImg2.SetActive (false);
				mortoImg.SetActive (true);
				mortoTxt.SetActive (true);
		SoundSource2.Stop ();
		canQuit = true;
		canRetry = true;
		objScript.count = 0;
		counter.SetActive (false);
			vela.SetActive (false);

		}

			/// <summary>
			/// GetChild fails on an index past the last child. So objsLvl1, objsLvl2 and objsLvl3
			/// need at least 10, 16 and 24 children for the matching stage to reset.
			/// </summary>
			IEnumerator Carregamento (float time){
				yield return new WaitForSeconds (time);
			transform.position = pos_inicial;
				mortoImg.SetActive (false);
				mortoTxt.SetActive (false);
				Debug.Log("Reinicio...");
			// These are fixed values of 6 and 9. They undo the zeroing in OnTriggerEnter but do
			// not read back the controller's earlier speeds.
			fpc.m_WalkSpeed = 6;
			fpc.m_RunSpeed = 9;

			// Only the current stage is restored. Its collectibles, which obj deactivated when
			// clicked, come back, and count is still 0 from the death, so the stage starts over.
			if (night.naite == 1) {
			objsLvl1.transform.GetChild (0).gameObject.SetActive (true);
			objsLvl1.transform.GetChild (1).gameObject.SetActive (true);
			objsLvl1.transform.GetChild (2).gameObject.SetActive (true);
			objsLvl1.transform.GetChild (3).gameObject.SetActive (true);
			objsLvl1.transform.GetChild (4).gameObject.SetActive (true);
					objsLvl1.transform.GetChild (5).gameObject.SetActive (true);
						objsLvl1.transform.GetChild (6).gameObject.SetActive (true);
						objsLvl1.transform.GetChild (7).gameObject.SetActive (true);
						objsLvl1.transform.GetChild (8).gameObject.SetActive (true);
						objsLvl1.transform.GetChild (9).gameObject.SetActive (true);
				lar.transform.position = lar_pos_inicial;
			lar.SetActive (true);
					
				}
				if (night.naite == 2) {
						lar2.transform.position = lar2_pos_inicial;
						lar2.SetActive (true);
						objsLvl2.transform.GetChild (0).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (1).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (2).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (3).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (4).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (5).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (6).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (7).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (8).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (9).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (10).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (11).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (12).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (13).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (14).gameObject.SetActive (true);
				objsLvl2.transform.GetChild (15).gameObject.SetActive (true);
				}
				if (night.naite == 3) {
						lar3.transform.position = lar3_pos_inicial;
						lar3.SetActive (true);
						objsLvl3.transform.GetChild (0).gameObject.SetActive (true);
				objsLvl3.transform.GetChild (1).gameObject.SetActive (true);
				objsLvl3.transform.GetChild (2).gameObject.SetActive (true);
				objsLvl3.transform.GetChild (3).gameObject.SetActive (true);
				objsLvl3.transform.GetChild (4).gameObject.SetActive (true);
				objsLvl3.transform.GetChild (5).gameObject.SetActive (true);
				objsLvl3.transform.GetChild (6).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (7).gameObject.SetActive (true);
				objsLvl3.transform.GetChild (8).gameObject.SetActive (true);
				objsLvl3.transform.GetChild (9).gameObject.SetActive (true);
				objsLvl3.transform.GetChild (10).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (11).gameObject.SetActive (true);

						objsLvl3.transform.GetChild (12).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (13).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (14).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (15).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (16).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (17).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (18).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (19).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (20).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (21).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (22).gameObject.SetActive (true);
						objsLvl3.transform.GetChild (23).gameObject.SetActive (true);
				}
			// Re-enables the counter and vela hidden by the Jump coroutine.
			counter.SetActive (true);
			vela.SetActive (true);

		CarregarTela.SetActive (false);
			// Clearing both flags turns E and R off again until the next jumpscare.
			canRetry = false;
			canQuit = false;
		}
	/// <summary>
	/// Start needs fornalhaObj to carry fornalha and counter to carry objCounter; both are read on
	/// death and retry.
	/// </summary>
	void Start () {
		pos_inicial = transform.position;
		// Takes the first active FirstPersonController found in the scene. Its walk and run speeds
		// are used to freeze and unfreeze the player.
		fpc = FindObjectOfType <UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
			lar_pos_inicial = lar.transform.position;
				lar2_pos_inicial = lar2.transform.position;
				lar3_pos_inicial = lar3.transform.position;
		night = fornalhaObj.GetComponent<fornalha> ();
			objScript = counter.GetComponent<objCounter> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Both keys are checked every frame but only act after a Jump coroutine sets the flags.
		if(canQuit && Input.GetKeyDown(KeyCode.E))
		{
			Application.Quit();
		}
		if(canRetry && Input.GetKeyDown(KeyCode.R))
		{
			CarregarTela.SetActive (true);
			StartCoroutine (Carregamento (7f));
		}
	}

	/// <summary>
	/// Pursuers are matched by exact GameObject name, and any other collider is ignored. Each
	/// branch hides the pursuer so it cannot fire again until Carregamento re-enables it.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "Laranjo3") {
				jumpsImg3.SetActive (true);
				SoundSource3.Play ();
				StartCoroutine (Jump3 (2f));
			lar3.SetActive (false);
			fpc.m_WalkSpeed = 0;
			fpc.m_RunSpeed = 0;

			objScript.count = 0;
		}
		if (col.gameObject.name == "Laranjo") {
			jumpsImg1.SetActive (true);
			SoundSource1.Play ();
			StartCoroutine (Jump1 (2f));
			lar.SetActive (false);
			fpc.m_WalkSpeed = 0;
			fpc.m_RunSpeed = 0;
			objScript.count = 0;
		}
				if (col.gameObject.name == "Laranjete2") {
				jumpsImg2.SetActive (true);
				SoundSource2.Play ();
				StartCoroutine (Jump2 (2f));
			lar2.SetActive (false);
			fpc.m_WalkSpeed = 0;
			fpc.m_RunSpeed = 0;
			objScript.count = 0;

				}
	}
}
