/*
 * Shows the shared collected count against the current stage's target, 5, 8 or 12, in the Text on
 * this object. The text is rebuilt every frame from fornalha.naite.
 */
using UnityEngine;
using UnityEngine.UI;
public class objCounter : MonoBehaviour {
	public Text txt;
	/// <summary>
	/// Shared tally that obj raises by 1 and that fornalha and jumpscare reset to 0.
	/// </summary>
	public float count;
	public GameObject fornalhaObj;
	fornalha night;
	void Awake () {
		txt = GetComponent<Text> ();
			night = fornalhaObj.GetComponent<fornalha> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (night.naite == 1) {
			txt.text = "Objects: " + count.ToString () + "/5";
		}
		if (night.naite == 2) {
			txt.text = "Objects: " + count.ToString () + "/8";
		}
		if (night.naite == 3) {
			txt.text = "Objects: " + count.ToString () + "/12";
		}
	}
}
