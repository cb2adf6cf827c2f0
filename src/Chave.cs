using UnityEngine;

public class Chave : MonoBehaviour
{

    public string nomePorta;

    /// <summary>
    /// Removes the key when it touches the object whose name equals nomePorta.
    /// </summary>
    private void OnTriggerEnter(Collider cod)
    {
        if (cod.gameObject.name == nomePorta)
        {
            Destroy(gameObject);
        }
    }


}
