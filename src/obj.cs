/*
 * A collectible. Clicking it while the cursor is over it and the player is within dista plays a
 * sound and adds 1 to the shared objCounter.count. If that click reaches the target for the stage
 * in fornalha.naite (5, 8 or 12), the object moves to sumirPos and a text shows for 3 s before
 * both hide. Otherwise the object hides at once.
 */
using UnityEngine;
using System.Collections;

public class obj : MonoBehaviour {
		private bool mousein;
	public GameObject counter, player, sumirPos, fornalhaObj ;
	public GameObject irFornalhaTxt;
	public AudioSource SoundSourcer;
	private float dist;
	/// <summary>
	/// Pickup range in world units, 4 by default and editable per instance.
	/// </summary>
	public float dista = 4f;
	objCounter objScript;
		fornalha night;
		IEnumerator irFornalha(float time){
			yield return new WaitForSeconds (time);
			irFornalhaTxt.SetActive (false);
			gameObject.SetActive (false);
			
			
		}
	void Awake () {
		objScript = counter.GetComponent<objCounter> ();
			night = fornalhaObj.GetComponent<fornalha> ();
	}

		void OnMouseEnter()
		{
				mousein = true;
		}


		void OnMouseExit()
		{
				mousein = false;
		}

		void Update()
		{
				dist = Vector3.Distance(player.transform.position, this.transform.position);
		if(mousein && Input.GetMouseButtonDown(0) && dist <= dista){
						SoundSourcer.Play ();
						objScript.count += 1;
			// Example: on stage 2 with count at 7, this click makes 8 and takes the second branch.
			// A click making 6 takes the else and simply hides.
			if(objScript.count == 5 && night.naite == 1){
				// Moving the object away instead of deactivating it keeps it active, and so keeps
				// its coroutine running for the 3 s text.
				transform.position = sumirPos.transform.position;
				irFornalhaTxt.SetActive (true);
				StartCoroutine(irFornalha (3));
						
			}
			else if(objScript.count == 8 && night.naite == 2){
				transform.position = sumirPos.transform.position;
				irFornalhaTxt.SetActive (true);
				StartCoroutine(irFornalha (3));
			}
			else if(objScript.count == 12 && night.naite == 3){
				transform.position = sumirPos.transform.position;
				irFornalhaTxt.SetActive (true);
				StartCoroutine(irFornalha (3));
			}
						else{

						gameObject.SetActive (false);
								
					
					}
				}
		}

}
