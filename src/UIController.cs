/*
 * Turns press and release events from on-screen buttons into PlayerPrefs floats: "Race" (-1, 0,
 * 1), "steer" (-1, 0, 1), "Break" and "Boost" (0 or 1). A press only sets a flag, and Update
 * rewrites the matching value every frame while the flag stays set. A release clears the flag and
 * zeroes its value. Start zeroes all four values first.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

	bool pointerUp, pointerDown, pointerLeft, pointerRight, pointerBreak, pointerBoost;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetFloat ("Race", 0);
		PlayerPrefs.SetFloat ("steer", 0);
		PlayerPrefs.SetFloat ("Break", 0);
		PlayerPrefs.SetFloat ("Boost", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
		// Order matters when several flags are held: with Up and Break both down, Up writes Race 1
		// and then Break writes Race 0, so Race is 0. With Left and Right both down, steer ends at
		// 1.
		if(pointerUp){
			Up();
		}
		if(pointerDown){
			Down();
		}
		if(pointerLeft){
			Left();
		}
		if(pointerRight){
			Right();
		}
		if(pointerBreak){
			Break();
		}
		if(pointerBoost){
			Boost();
		}
	}

	public void Up(){
		PlayerPrefs.SetFloat ("Race", 1);
	}
	
	public void Down(){
		PlayerPrefs.SetFloat ("Race", -1);
	}
	
	public void Left(){
		PlayerPrefs.SetFloat ("steer", -1);
	}
	
	public void Right(){
		PlayerPrefs.SetFloat ("steer", 1);
	}

	/// <summary>
	/// Braking also zeroes Race, overriding any throttle set earlier in the same frame.
	/// </summary>
	public void Break(){
		PlayerPrefs.SetFloat ("Race", 0);
		PlayerPrefs.SetFloat ("Break", 1);
	}

	public void Boost(){
		PlayerPrefs.SetFloat ("Boost", 1);
	}

	public void OnPointerDown_Up(){
		pointerUp = true;
	}
	public void OnPointerUp_Up(){
		PlayerPrefs.SetFloat ("Race", 0);
		pointerUp = false;
	}

	public void OnPointerDown_Down(){
		pointerDown = true;
	}
	public void OnPointerUp_Down(){
		PlayerPrefs.SetFloat ("Race", 0);
		pointerDown = false;
	}

	public void OnPointerDown_Left(){
		pointerLeft = true;
	}
	public void OnPointerUp_Left(){
		PlayerPrefs.SetFloat ("steer", 0);
		pointerLeft = false;
	}

	public void OnPointerDown_Right(){
		pointerRight = true;
	}
	public void OnPointerUp_Right(){
		PlayerPrefs.SetFloat ("steer", 0);
		pointerRight = false;
	}

	public void OnPointerDown_Break(){
		pointerBreak = true;
	}
	public void OnPointerUp_Break(){
		PlayerPrefs.SetFloat ("Break", 0);
		pointerBreak = false;
	}

	public void OnPointerDown_Boost(){
		pointerBoost = true;
	}
	public void OnPointerUp_Boost(){
		PlayerPrefs.SetFloat ("Boost", 0);
		pointerBoost = false;
	}
}
