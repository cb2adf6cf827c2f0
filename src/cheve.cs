/*
 * While taMao is set, copies the hand object's position and rotation every frame and shows the
 * hand sprite. Awake finds FPSController by name before Start reads its jumpscare component, and
 * touching the object named nomePorta clears chaveNaMao.
 */
using UnityEngine;

public class cheve : MonoBehaviour
{
    public string nomePorta;
    public GameObject mao;
    public GameObject maoSpr;
    public GameObject player;
    public bool taMao = false;

    private jumpscare playerScr;
    void Update()
    {
        if (taMao == true)
        {
            transform.position = mao.transform.position;
            transform.eulerAngles = mao.transform.eulerAngles;
            maoSpr.SetActive(true);
        }
    }

    private void Start()
    {
        playerScr = player.GetComponent<jumpscare>();
    }

    void Awake()
    {
        player = GameObject.Find("FPSController");
    }

    private void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.name == nomePorta)
        {
            playerScr.chaveNaMao = false;
        }
    }
}
