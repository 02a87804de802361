/*
 * On click, sets the target object's active state to state; does nothing when no target is
 * assigned.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{ 
		if (target != null) NGUITools.SetActive(target, state);
	}
}
