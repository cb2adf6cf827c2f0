/*
 * Runs an ending sequence when the player clicks this object from within 4 units while the txt
 * prompt is showing. The click hides the prompt, plays a sound, moves the player to playerPos
 * facing -90 degrees on Y, and zeroes the first-person controller's walk and run speeds. Two
 * coroutines then swap this object's sprite at 12.5 seconds and show the credits objects at 16
 * seconds. Showing the credits sets canQuit on the player's jumpscare component, and from then on
 * pressing E quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class FalarFinal : MonoBehaviour
{

    public GameObject txt;
    public AudioSource Som;
    public AudioSource SomMusica;
    public AudioSource SomFinal;
    public GameObject player;
    public GameObject Pretu;
    public GameObject telaPreta;
    public GameObject txtCreditos;
    public GameObject Imagem;
    public GameObject Cred;
    public Sprite demonio;

    private Vector3 playerPos = new Vector3(250.24f, 10.83f, 130.25f);


    private FirstPersonController fpc;

    private jumpscare playerScr;

    private bool mousein;
    private IEnumerator Endemoniar(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.GetComponent<SpriteRenderer>().sprite = demonio;
    }

    private IEnumerator Creditos(float time)
    {
        yield return new WaitForSeconds(time);
        txtCreditos.SetActive(true);
        Cred.SetActive(true);
        Imagem.SetActive(true);
        Pretu.SetActive(true);
        playerScr.canQuit = true;
        SomMusica.Play();
        SomFinal.Play();

    }
    private void OnMouseEnter()
    {
        mousein = true;
    }

    private void OnMouseExit()
    {
        mousein = false;
    }
    private float dist;
    private void Start()
    {
        fpc = FindObjectOfType<FirstPersonController>();
        playerScr = player.GetComponent<jumpscare>();
    }

    private void Update()
    {
        if(playerScr.canQuit == true && Input.GetKeyDown(KeyCode.E))
        {
            Application.Quit();
        }

        dist = Vector3.Distance(player.transform.position, transform.position);

        // After the first click txt is inactive, so later clicks do nothing while it stays hidden.
        if (mousein == true && dist <= 4 && Input.GetMouseButtonDown(0) && txt.activeSelf == true)
        {
            Som.Play();
            txt.SetActive(false);
            StartCoroutine(Endemoniar(12.5f));
            StartCoroutine(Creditos(16.0f));
            player.transform.position = playerPos;
            fpc.m_WalkSpeed = 0;
            fpc.m_RunSpeed = 0;
            player.transform.localEulerAngles = new Vector3(0, -90, 0);
        }
    }
}
