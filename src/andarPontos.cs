/*
 * Patrols a NavMeshAgent between waypoint objects chosen by the alvo string. Update sets the
 * agent's destination to the field whose name matches alvo. OnTriggerEnter replaces alvo with the
 * next name when the contact is an object named after a waypoint, so each waypoint's GameObject
 * name must equal its field name. The table forms two separate cycles,
 * ponto→ponto6→ponto5→ponto4→ponto7→ponto and ponto1→ponto3→ponto2→ponto1, and the agent stays on
 * whichever cycle alvo starts in. A value of alvo that matches no name leaves the destination
 * unchanged.
 */
using UnityEngine;
using UnityEngine.AI;

public class andarPontos : MonoBehaviour
{

    public string alvo;

    public GameObject ponto;
    public GameObject ponto1;
    public GameObject ponto2;
    public GameObject ponto3;
    public GameObject ponto4;
    public GameObject ponto5;
    public GameObject ponto6;
    public GameObject ponto7;
    NavMeshAgent agente;

    private void Update()
    {
        agente = GetComponent<NavMeshAgent>();

        if (alvo == "ponto")
        {
            agente.destination = ponto.transform.position;
        }
        if (alvo == "ponto1")
        {
            agente.destination = ponto1.transform.position;
        }
        if (alvo == "ponto2")
        {
            agente.destination = ponto2.transform.position;
        }
        if (alvo == "ponto3")
        {
            agente.destination = ponto3.transform.position;
        }
        if (alvo == "ponto4")
        {
            agente.destination = ponto4.transform.position;
        }
        if (alvo == "ponto5")
        {
            agente.destination = ponto5.transform.position;
        }
        if (alvo == "ponto6")
        {
            agente.destination = ponto6.transform.position;
        }
        if (alvo == "ponto7")
        {
            agente.destination = ponto7.transform.position;
        }
       
    }

    /// <summary>
    /// Touching any waypoint, even one that is not the current target, switches alvo to that
    /// waypoint's successor.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "ponto")
        {
            alvo = "ponto6";
        }
        if (col.gameObject.name == "ponto3")
        {
            alvo = "ponto2";
        }
        if (col.gameObject.name == "ponto1")
        {
            alvo = "ponto3";
        }
        if (col.gameObject.name == "ponto4")
        {
            alvo = "ponto7";
        }
        if (col.gameObject.name == "ponto6")
        {
            alvo = "ponto5";
        }
        if (col.gameObject.name == "ponto7")
        {
            alvo = "ponto";
        }
        if (col.gameObject.name == "ponto2")
        {
            alvo = "ponto1";
        }
        if (col.gameObject.name == "ponto5")
        {
            alvo = "ponto4";
        }
       
    }
}
