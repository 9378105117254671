/*
 * Main-menu controller: it stores the control scheme and mute state in PlayerPrefs and restores
 * both in Start, opens and closes the settings and quit panels from UI button handlers, and on
 * Play shows a loading overlay, waits, shows an interstitial ad and loads the mode-selection
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

	public GameObject settingPanel;
	public GameObject settingBtn;

	public GameObject steeringImage;
	public GameObject keysImage;
	public Transform loading;
	public Transform quit;
	public Transform soundOn;

	void Awake(){

		#region Admob
		AdmobAd.Instance().LoadInterstitialAd(true);
		#endregion

	}

	// Use this for initialization
	void Start () {
		GoogleAnalytics.instance.LogScreen("Main");

		// An unset key reads as 0, so a first run shows the steering choice; any value other than
		// 0 or 1 leaves both images as the scene set them.
		if (PlayerPrefs.GetInt ("Controls") == 0) {

			steeringImage.SetActive(true);
			keysImage.SetActive (false);

		}
		if (PlayerPrefs.GetInt ("Controls") == 1) {
			
			steeringImage.SetActive(false);
			keysImage.SetActive (true);
			
		}

		// A stored "audio" of 1 is the muted state; 0 or unset leaves sound playing.
		if (PlayerPrefs.GetInt ("audio") == 1) {
			AudioListener.pause = true;
			AudioListener.volume = 0f;
			soundOn.gameObject.SetActive (false);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so the quit panel is re-shown until the
		// key is released; QuitNo hides it.
		if (Input.GetKey (KeyCode.Escape)) {
			quit.gameObject.SetActive(true);
				}
	}

	public void Play(){
		loading.gameObject.SetActive (true);
		StartCoroutine (LoadLevel ());
	}

	public void SoundOn(){
		// The guard makes repeated clicks do nothing once the stored state already matches.
		if (PlayerPrefs.GetInt ("audio") == 0) {

			PlayerPrefs.SetInt ("audio", 1);
			AudioListener.pause = true;
			AudioListener.volume = 0f;
			soundOn.gameObject.SetActive (false);

				}

	}

	public void SoundOff(){
		if (PlayerPrefs.GetInt ("audio") == 1) {
			PlayerPrefs.SetInt ("audio", 0);
			AudioListener.pause = false;
			AudioListener.volume = 1f;
			soundOn.gameObject.SetActive (true);

		}
		
	}

	public void SteeringButtonClick(){
		PlayerPrefs.SetInt ("Controls",0);
		steeringImage.SetActive(true);
		keysImage.SetActive (false);
	}

	public void KeysButtonClick(){
		PlayerPrefs.SetInt ("Controls",1);
		steeringImage.SetActive(false);
		keysImage.SetActive (true);
	}

	public void MoreGames(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}

	public void Fb(){
		Application.OpenURL("http://www.facebook.com/examplestudiogames");
	}

	public void RateUs(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.citydriver");
	}

	public void YouTube(){
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}
	public void QuitYes(){
		Application.Quit ();
	}
	
	public void QuitNo(){
		quit.gameObject.SetActive(false);
	}

	public void SettingButton()
	{
		settingPanel.SetActive(true);
		settingBtn.SetActive(false);
	}


	public void CloseSetting()
	{
		settingPanel.SetActive(false);
		settingBtn.SetActive(true);
	}


	IEnumerator LoadLevel(){
		
		// The loading overlay shown by Play stays up for these three seconds before the ad and the
		// scene change.
		yield return new WaitForSeconds(3);

		#region Admob
		AdmobAd.Instance().ShowInterstitialAd();
		#endregion

		Application.LoadLevel("Mode Selection");

		#region Admob
		AdmobAd.Instance().LoadInterstitialAd(false);
		#endregion
	}
}
