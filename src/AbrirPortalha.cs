/*
 * Snaps this object between two local rotations: the angles it has at Start and the inspector-set
 * rot. Update reapplies the pose chosen by aberta every frame, so anything that flips aberta moves
 * the object on the next frame. Clicks, trigger contacts with certain named objects, and an object
 * named nomeKey all change aberta and trancada. When trancada is set, a click plays the second
 * sound and shows txt, which a coroutine hides 2.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AbrirPortalha : MonoBehaviour
{
    private bool mousein;
    public bool trancada = false;
    public bool aberta;
    public string nomeKey;
    public GameObject maoSpr;
    public GameObject chevete;
    public GameObject txt;
    private float time;
    private Vector3 rot_inicial;
    public Vector3 rot;

    public AudioSource SoundSource;
    public AudioSource SoundSource2;

    public GameObject player;
    /// <summary>
    /// The jumpscare component on player; its chaveNaMao flag is cleared when the nomeKey object
    /// arrives.
    /// </summary>
    private jumpscare playerScr;

    private float dist;
    private IEnumerator ExecuteAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        txt.SetActive(false);
    }
    private void Start()
    {
        mousein = false;
        // Start runs before the first Update, so the closed pose is captured before Update starts
        // overwriting the rotation.
        rot_inicial = transform.localEulerAngles;
        playerScr = player.GetComponent<jumpscare>();
    }

    private void Update()
    {
        // This overwrites localEulerAngles every frame, so other rotation changes to this
        // transform last only until the next Update.
        if (aberta == true)
        {
            transform.localEulerAngles = rot;
        }
        else if (aberta == false)
        {
            transform.localEulerAngles = rot_inicial;
        }

        dist = Vector3.Distance(player.transform.position, transform.position);

        // mousein is true only while the cursor is over this object's collider. With the limit of
        // 3, a player 2.5 units away can click and one 3.2 units away cannot.
        if (mousein && Input.GetMouseButtonDown(0) && dist <= 3)
        {
        if(trancada == false)
        {
            // Update has already forced the closed pose whenever aberta is false, so this test
            // effectively asks whether the object is currently closed.
            if (transform.localEulerAngles == rot_inicial && trancada == false)
            {
                aberta = true;
                SoundSource.Play();
            }
            else
            {
                aberta = false;
                SoundSource.Play();
            }
            }
        else
        {
                SoundSource2.Play();
                txt.SetActive(true);
                StartCoroutine(ExecuteAfterTime(2.5f));
            }

        }
    }

    private void OnMouseEnter()
    {
        mousein = true;
    }

    private void OnMouseExit()
    {
        mousein = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Laranjo" && aberta == false && trancada == false)
        {
            SoundSource.Play();
            aberta = true;
        }

        // Unlike the other two names, this contact opens the object even when trancada is set.
        if (col.gameObject.name == "LaranjoNormal" && aberta == false)
        {
            SoundSource.Play();
            aberta = true;
        }
        if (col.gameObject.name == "Laranjete2" && aberta == false && trancada == false)
        {
            SoundSource.Play();
            aberta = true;
        }

        // Unlocks and opens in one step, and hides maoSpr and chevete.
        if (col.gameObject.name == nomeKey)
        {
            playerScr.chaveNaMao = false;
            SoundSource.Play();
            trancada = false;
            aberta = true;
            maoSpr.SetActive(false);
            chevete.SetActive(false);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        // Only this name closes the object, and only when that object leaves the trigger.
        if (col.gameObject.name == "Limaun" && aberta == true)
        {
            SoundSource.Play();
            aberta = false;
        }
    }
}
