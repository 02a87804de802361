/*
 * Shows one floating message label at a time. Go either displays a message or queues a single
 * pending one. LateUpdate grows the label, lifts it until it hides and resets, then shows the
 * queued message.
 */
using UnityEngine;

public class Popup : MonoBehaviour {

	public MainGameplay main;
	public UILabel popup;
	private float target_scale = 2;
	private float scale_speed = 0.6f;
	private string next_msg;
	private int next_col;
	private bool isNext;

	public Color green;
	public Color red;
	public Color blue;

	private bool go;
	private bool go_up;


	/// <summary>
	/// Color code c: 1 is green, 0 is red, and any other value is blue. While a message is
	/// animating, a new call overwrites any message already queued.
	/// </summary>
	public void Go(string m, int c){
		if (!go) {
			popup.text = m;
			if (c == 1){
				popup.color = green;
			} else if (c == 0){
				popup.color = red;
			} else {
				popup.color = blue;
			}
			popup.gameObject.SetActive(true);
			go = true;
		}else{
			next_msg = m;
			next_col = c;
			isNext = true;
		}
	}

	void LateUpdate(){
		if (go) {
			popup.gameObject.transform.localScale = new Vector3 (Mathf.Lerp (popup.gameObject.transform.localScale.x, target_scale, Time.deltaTime * scale_speed), Mathf.Lerp (popup.gameObject.transform.localScale.y, target_scale, Time.deltaTime * scale_speed), popup.gameObject.transform.localScale.z);
			// The lift starts once the width passes 1.5. Growth keeps easing toward 2 during the
			// lift because go stays true.
			if (popup.gameObject.transform.localScale.x > target_scale - 0.5f) {
				go_up = true;
			}
		}
		if (go_up) {
			popup.transform.position = new Vector3(0,Mathf.Lerp(popup.transform.position.y,2,Time.deltaTime * 1),0);
			if (popup.transform.position.y >= 1.3f){
				// Resetting to the 1.2 starting scale makes the next message grow from the same
				// size.
				popup.transform.position = new Vector3(0,0,0);
				popup.gameObject.transform.localScale = new Vector3(1.2f,1.2f,0);
				go = false;
				go_up = false;
				popup.gameObject.SetActive(false);
			}
		}

		if (isNext) {
			if (!go){
				isNext = false;
				popup.text = next_msg;
				if (next_col == 1){
					popup.color = green;
				} else if (next_col == 0){
					popup.color = red;
				} else {
					popup.color = blue;
				}
				popup.gameObject.SetActive(true);
				go = true;
			}
		}
	}


}
