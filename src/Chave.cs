/*
 * Destroys this object when its trigger touches the object named nomePorta.
 */
using UnityEngine;

public class Chave : MonoBehaviour
{

    public string nomePorta;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == nomePorta)
        {
            Destroy(gameObject);
        }
    }


}
