/*
 * Drives the level-selection screen for three game modes, each with its own unlocked-level count
 * in PlayerPrefs and its own container of level buttons. Start seeds each count to at least 1,
 * enables that many buttons and shows the panel for the stored Mode. Update rereads the counts
 * every frame and re-enables buttons, so unlocks made by the ad buttons show up at once. A level
 * click stores the chosen level under a mode-specific key, records the scene name, shows the
 * loading overlay and loads that scene after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	public GameObject unlockaddbutton;
	public GameObject unlockaddbuttonP;
	public GameObject unlockaddbuttonE;
	public Transform loading;
	public Transform levels;
	public Transform Plevels;
	public Transform Elevels;
	/// <summary>
	/// Cached unlocked counts, refreshed from PlayerPrefs each frame; Update hides the matching
	/// ad-unlock button when a count equals 10.
	/// </summary>
	private int unlockLevelNum;
	private int unlockLevelNumP;
	private int unlockLevelNumE;
	private int selectedLevel = 1;
	private string lvlName;
	/// <summary>
	/// Panels indexed by Mode: 0 for the UnlockedLevel buttons, 1 for PUnlockedLevel, 2 for
	/// EUnlockedLevel.
	/// </summary>
	public GameObject[] ModeLevels;

	// Use this for initialization
	void Start () {

		//Send Scene Tracking to GA
		GoogleAnalytics.instance.LogScreen ("LevelSelection");
		//Money Collector
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		} else {
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		}
		// Child i is level i+1, so a count of 3 enables children 0, 1 and 2; the container needs
		// at least that many children.
		for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevel"); i++) {
            levels.GetChild(i).GetComponent<Button>().interactable = true;
        }

		//Package Delivery
		if (PlayerPrefs.GetInt ("PUnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("PUnlockedLevel", 1);
			unlockLevelNumP = PlayerPrefs.GetInt ("PUnlockedLevel");
		} else {
            unlockLevelNumP = PlayerPrefs.GetInt("PUnlockedLevel");
        }
		for (int i = 0; i < PlayerPrefs.GetInt("PUnlockedLevel"); i++) {
            Plevels.GetChild(i).GetComponent<Button>().interactable = true;
        }

		//Police Escape
		if (PlayerPrefs.GetInt ("EUnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("EUnlockedLevel", 1);
			unlockLevelNumE = PlayerPrefs.GetInt ("EUnlockedLevel");
		} else {
            unlockLevelNumE = PlayerPrefs.GetInt("EUnlockedLevel");
        }
		for (int i = 0; i < PlayerPrefs.GetInt("EUnlockedLevel"); i++) {
            Elevels.GetChild(i).GetComponent<Button>().interactable = true;
        }

		//Level Mode Management
		if (PlayerPrefs.GetInt ("Mode") == 0) {
			ModeLevels [0].SetActive (true);
			ModeLevels [1].SetActive (false);
			ModeLevels [2].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Mode") == 1) {
			ModeLevels [1].SetActive (true);
			ModeLevels [0].SetActive (false);
			ModeLevels [2].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Mode") == 2) {
			ModeLevels [2].SetActive (true);
			ModeLevels [0].SetActive (false);
			ModeLevels [1].SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(unlockLevelNum == 10){

			unlockaddbutton.SetActive(false);
		}
		if(unlockLevelNumP == 10){
			
			unlockaddbuttonP.SetActive(false);

		} 
		if(unlockLevelNumE == 10){

			unlockaddbuttonE.SetActive(false);
		}


		// GetKey is true on every frame the key is held, not only the first.
		if(Input.GetKey(KeyCode.Escape))
     	{
		 BackButton();
		 
     	} 

		// Rereading here picks up changes written to PlayerPrefs since the last frame.
		unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		unlockLevelNumP = PlayerPrefs.GetInt ("PUnlockedLevel");
		unlockLevelNumE = PlayerPrefs.GetInt ("EUnlockedLevel");
		unlockLevels(unlockLevelNum);
		unlockLevelsP(unlockLevelNumP);
		unlockLevelsE(unlockLevelNumE);
	}

	/// <summary>
	/// Enables the first num buttons; it never disables any, so a lower count leaves earlier
	/// buttons on.
	/// </summary>
	private void unlockLevels(int num){
		for (int i = 0; i < num; i++) {
			levels.GetChild(i).GetComponent<Button>().interactable = true;
		}
	}

	private void unlockLevelsP(int num){
		for (int i = 0; i < num; i++) {
			Plevels.GetChild(i).GetComponent<Button>().interactable = true;
		}
	}

	private void unlockLevelsE(int num){
		for (int i = 0; i < num; i++) {
			Elevels.GetChild (i).GetComponent<Button> ().interactable = true;
		}
	}

	/// <summary>
	/// Unlike the P and E versions this runs in any Mode; it adds one to the stored count before
	/// the ad, e.g. 4 becomes 5 and children 0 to 4 become interactable.
	/// </summary>
	public void LevelUnlockAdd(){
			PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			UnityAdsHelper.ShowAd ();
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
			unlockLevels (unlockLevelNum );
	}

	public void LevelUnlockAddP(){
		// Does nothing unless the Package Delivery mode (1) is active.
		if (PlayerPrefs.GetInt ("Mode") == 1) {
			PlayerPrefs.SetInt ("PUnlockedLevel", PlayerPrefs.GetInt ("PUnlockedLevel") + 1);
			UnityAdsHelper.ShowAd ();
			unlockLevelNumP = PlayerPrefs.GetInt ("PUnlockedLevel");
			unlockLevelsP (unlockLevelNumP);
		}
	}

	public void LevelUnlockAddE(){
		// Does nothing unless the Police Escape mode (2) is active.
		if (PlayerPrefs.GetInt ("Mode") == 2) {
			PlayerPrefs.SetInt ("EUnlockedLevel", PlayerPrefs.GetInt ("EUnlockedLevel") + 1);
			UnityAdsHelper.ShowAd ();
			unlockLevelNumE = PlayerPrefs.GetInt ("EUnlockedLevel");
			unlockLevelsE (unlockLevelNumE);
		}
	}

	public void BackButton(){
		loading.gameObject.SetActive (true);
		StartCoroutine (LoadVehicleSelection());
	}

	/// <summary>
	/// The one-second wait leaves the loading overlay visible before the scene switch.
	/// </summary>
	IEnumerator LoadVehicleSelection(){
		yield return new WaitForSeconds (1.0f);
		Application.LoadLevel ("VehicleSelection");
	}

	/// <summary>
	/// Maps a button string to a level number in one key per prefix, e.g. "PLevel3" stores 3 in
	/// PCurentLevels and leaves CurentLevels and ECurentLevels unchanged; any other string sets
	/// none of them.
	/// </summary>
	public void LevelClick(string lvl){
		//Establish selected Level and Package Delivery
		if (lvl == "Level1") {
			PlayerPrefs.SetInt ("CurentLevels", 1);
		} else if (lvl == "Level2") {
			PlayerPrefs.SetInt ("CurentLevels", 2);		
		} else if (lvl == "Level3") {
			PlayerPrefs.SetInt ("CurentLevels", 3);
		} else if (lvl == "Level4") {
			PlayerPrefs.SetInt ("CurentLevels", 4);
		} else if (lvl == "Level5") {
			PlayerPrefs.SetInt ("CurentLevels", 5);
		} else if (lvl == "Level6") {
			PlayerPrefs.SetInt ("CurentLevels", 6);
		} else if (lvl == "Level7") {
			PlayerPrefs.SetInt ("CurentLevels", 7);
		} else if (lvl == "Level8") {
			PlayerPrefs.SetInt ("CurentLevels", 8);
		} else if (lvl == "Level9") {
			PlayerPrefs.SetInt ("CurentLevels", 9);
		} else if (lvl == "Level10") {
			PlayerPrefs.SetInt ("CurentLevels", 10);
		} 
			if (lvl == "PLevel1") {
           PlayerPrefs.SetInt("PCurentLevels", 1);
       } else if (lvl == "PLevel2") {
           PlayerPrefs.SetInt("PCurentLevels", 2);
       } else if (lvl == "PLevel3") {
           PlayerPrefs.SetInt("PCurentLevels", 3);
       } else if (lvl == "PLevel4") {
           PlayerPrefs.SetInt("PCurentLevels", 4);
       } else if (lvl == "PLevel5") {
           PlayerPrefs.SetInt("PCurentLevels", 5);
       } else if (lvl == "PLevel6") {
           PlayerPrefs.SetInt("PCurentLevels", 6);
       } else if (lvl == "PLevel7") {
           PlayerPrefs.SetInt("PCurentLevels", 7);
       } else if (lvl == "PLevel8") {
           PlayerPrefs.SetInt("PCurentLevels", 8);
       } else if (lvl == "PLevel9") {
           PlayerPrefs.SetInt("PCurentLevels", 9);
       } else if (lvl == "PLevel10") {
           PlayerPrefs.SetInt("PCurentLevels", 10);
       }
		if (lvl == "ELevel1") {
           PlayerPrefs.SetInt("ECurentLevels", 1);
       } else if (lvl == "ELevel2") {
           PlayerPrefs.SetInt("ECurentLevels", 2);
       } else if (lvl == "ELevel3") {
           PlayerPrefs.SetInt("ECurentLevels", 3);
       } else if (lvl == "ELevel4") {
           PlayerPrefs.SetInt("ECurentLevels", 4);
       } else if (lvl == "ELevel5") {
           PlayerPrefs.SetInt("ECurentLevels", 5);
       } else if (lvl == "ELevel6") {
           PlayerPrefs.SetInt("ECurentLevels", 6);
       } else if (lvl == "ELevel7") {
           PlayerPrefs.SetInt("ECurentLevels", 7);
       } else if (lvl == "ELevel8") {
           PlayerPrefs.SetInt("ECurentLevels", 8);
       } else if (lvl == "ELevel9") {
           PlayerPrefs.SetInt("ECurentLevels", 9);
       } else if (lvl == "ELevel10") {
           PlayerPrefs.SetInt("ECurentLevels", 10);
       }
		// The raw string is kept both in the field and in PlayerPrefs and is used directly as the
		// scene name to load.
		lvlName = lvl;
		PlayerPrefs.SetString ("loadLevel",lvl);
		loading.gameObject.SetActive (true);
		StartCoroutine(LoadLevel());
	}

	IEnumerator LoadLevel(){
		// Two seconds pass with the loading overlay showing before either branch loads the scene
		// named by lvl.
		yield return new WaitForSeconds (2.0f);
			if(lvlName == "Level2" || lvlName == "Level5" || lvlName == "Level8")
			{
				Application.LoadLevel(lvlName);

			} else {
			Application.LoadLevel(PlayerPrefs.GetString("loadLevel"));
		}
		
	}
}
