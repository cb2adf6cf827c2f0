/*
 * On a retry click, returns the player to the position recorded at Start, deactivates the current
 * level objects, spawns a fresh level prefab at a fixed point, and then hides this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnRetryScr : MonoBehaviour
{
    public Button btnRetry;
    public GameObject player;
    public GameObject chave;

    public GameObject objsLvl1prefab;
    public GameObject objsLvl1;
    private Vector3 pos_inicial;

    // Start is called before the first frame update
    void Start()
    {
        btnRetry.onClick.AddListener(ButtonClick);
        pos_inicial = player.transform.position;
        Cursor.visible = true;
    }
    void ButtonClick()
    {
        player.transform.position = pos_inicial;
        objsLvl1.SetActive(false);
        Instantiate(objsLvl1prefab, new Vector3(265.4112f, 12.9492f, 132.9011f), Quaternion.identity);
        gameObject.SetActive(false);
    }
    void Update()
    {
        
    }
}
