/*
 * Swings a door about its local Y axis toward open_degrees, or back to 0, driven by dir, which
 * Open and Close set. Only values of exactly -90 and 90 are handled. Each LateUpdate eases the
 * angle, then snaps it and sets dir to 0 once it is within about a degree of the goal. doors_open
 * becomes true at full open and false shortly before fully closed.
 */
using UnityEngine;

public class Door : MonoBehaviour {
	
	/// <summary>
	/// dir is 1 while opening, -1 while closing and 0 when idle.
	/// </summary>
	[HideInInspector] public int dir;

    public bool doors_open = false;
    public float open_degrees = -90;
	
	public void Open() {
		dir = 1;
	}
	public void Close() {
		dir = -1;
	}
	
	void LateUpdate () {
        if (dir == 1) {
            if (open_degrees == -90) {
                transform.localEulerAngles = new Vector3 (0, Mathf.LerpAngle (transform.localEulerAngles.y, -90, Time.deltaTime * 1f), 0);
                // Unity reports -90 as 270 in localEulerAngles, so a reading of 271 or less means
                // the door is within a degree of open.
                if (transform.localEulerAngles.y <= 271)
                {
                    transform.localEulerAngles = new Vector3(0, -90, 0);
                    dir = 0;
                    doors_open = true;
                }
            } else if (open_degrees == 90) {
                transform.localEulerAngles = new Vector3 (0, Mathf.LerpAngle (transform.localEulerAngles.y, 90, Time.deltaTime * 1f), 0);
                if (transform.localEulerAngles.y >= 89)
                {
                    transform.localEulerAngles = new Vector3(0, 90, 0);
                    dir = 0;
                    doors_open = true;
                }
            }
        } else if (dir == -1) {
            if (open_degrees == -90) {
                transform.localEulerAngles = new Vector3 (0, Mathf.LerpAngle (transform.localEulerAngles.y, 0, Time.deltaTime * 1f), 0);
                // Closing from 270 counts up toward 360, which equals 0. doors_open clears within
                // 10 degrees of closed, and the snap happens at 359.
                if (transform.localEulerAngles.y >= 350) {
                    doors_open = false;
                }
                if (transform.localEulerAngles.y >= 359) {
                    transform.localEulerAngles = new Vector3(0, 0, 0);
                    dir = 0;
                }
            } else if (open_degrees == 90) {
                transform.localEulerAngles = new Vector3 (0, Mathf.LerpAngle (transform.localEulerAngles.y, 0, Time.deltaTime * 1f), 0);
                // Closing from 90 uses the same thresholds counting down: doors_open clears at 10
                // and the snap happens at 1.
                if (transform.localEulerAngles.y <= 10)
                {
                    doors_open = false;
                }
                if (transform.localEulerAngles.y <= 1)
                {
                    transform.localEulerAngles = new Vector3(0, 0, 0);
                    dir = 0;
                }
            }
        }
	}
}
