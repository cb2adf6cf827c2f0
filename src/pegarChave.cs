 /*
  * A key pickup. Clicking it while the cursor is over it and the player is within pegarDist puts
  * chenves on the player's jumpscare component and hides this object. If the player already holds
  * a key, txtNao shows for 2 s instead.
  */
 using UnityEngine;
using System.Collections;

public class pegarChave : MonoBehaviour
{
    public GameObject player, chenves, txtNao;
    bool mousein;
     float dist;
	public float pegarDist = 4f;
	public AudioSource Som;
		jumpscare playerScr;
		IEnumerator NaoPodePegar(float time){
			yield return new WaitForSeconds (time);
			txtNao.SetActive(false);
		}
    void Start()
    {
	// player must carry jumpscare, whose chaveNaMao flag is the key state that every pickup
	// checks.
	playerScr = player.GetComponent<jumpscare>();
    }

    void Update()
    {
		dist = Vector3.Distance(player.transform.position, transform.position);
	if(mousein && dist <= pegarDist && Input.GetMouseButtonDown(0)){
			if (!playerScr.chaveNaMao)
			{
				Som.Play ();
				chenves.SetActive (true);
						playerScr.chaveMao = chenves;
						playerScr.chaveNaMao = true;
				gameObject.SetActive (false);
			}
			else
			{
				txtNao.SetActive (true);
				StartCoroutine (NaoPodePegar (2));
			}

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
