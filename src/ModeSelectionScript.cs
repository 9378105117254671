/*
 * Stores the chosen mode (0, 1 or 2) in the "Mode" key, shows the loading overlay, and loads the
 * next scene: VehicleSelection for modes 0 and 2, LevelSelection for mode 1.
 */
using UnityEngine;

public class ModeSelectionScript : MonoBehaviour {

	public AudioClip clickSound;
    public GameObject loading;

	// Use this for initialization
	void Start () {
		GoogleAnalytics.instance.LogScreen ("Mode Selection");
	}

	public void MoneyCollector(){
		loading.SetActive (true);
		PlayerPrefs.SetInt ("Mode" , 0);
		Application.LoadLevel ("VehicleSelection");
	}

	public void PackageDelivery(){
		loading.SetActive (true);
		PlayerPrefs.SetInt ("Mode" , 1);
		Application.LoadLevel ("LevelSelection");
	}

	public void PoliceEscape(){
		loading.SetActive (true);
		PlayerPrefs.SetInt ("Mode" , 2);
		Application.LoadLevel ("VehicleSelection");
	}

	public void Back(){
		// Returns to the Main scene without setting Mode or showing the loading overlay.
		Application.LoadLevel ("Main");
	}
}
