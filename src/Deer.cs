/*
 * When a collider tagged "Train" enters this trigger, the deer cross-fades to its running
 * animation and starts moving along its spline.
 */
using UnityEngine;

public class Deer : MonoBehaviour {
    public SWS.splineMove path_follow;
    public Animation anim;

    public string anim_name = "WLObjDeer_Running";

    void OnTriggerEnter(Collider col) {
        if(col.tag == "Train") {
            anim.CrossFade(anim_name);
            path_follow.StartMove();
        }
    }
}
