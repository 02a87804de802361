/*
 * Switches one light on or off. Interior lights change their tint, other lights swap materials
 * unless marked halo, and flares follow the state when enabled.
 */
using UnityEngine;

public class VehicleLight : MonoBehaviour {

	public Material matOn;
	public Material matOff;
	public bool doubleMat;
	public bool has_flares;
	public bool halo;
	public GameObject[] flares;

	public bool interior_light;
	public Color interior_color_normal = new Color(0.1f,0.1f,0.1f);
	public Color interior_color_on = new Color(0.1f,0.1f,0.1f);

	public void TurnLight(bool on){
		if (interior_light) {
			if (on){
				this.renderer.material.color = interior_color_on;
			}else{
				this.renderer.material.color = interior_color_normal;
			}
		} else {
			if (doubleMat) {
				MeshRenderer m = GetComponent<MeshRenderer> ();
				// The renderer's materials are replaced by exactly two slots, both on or both off.
				Material[] mat = new Material[2];
				if (on) {
					for (int i = 0; i < mat.Length; i++) {
						mat [i] = matOn;
					}
				} else {
					for (int i = 0; i < mat.Length; i++) {
						mat [i] = matOff;
					}
				}
				m.materials = mat;
			} else if (!halo){
				MeshRenderer m = GetComponent<MeshRenderer> ();
				if (on) {
					m.material = matOn;
				} else {
					m.material = matOff;
				}
			}
			if (has_flares){
					for (int i=0;i<flares.Length;i++){
						if (on) {
							flares [i].SetActive (true);
						} else {
							flares [i].SetActive (false);
						}
					}
				}
			}
	}

}
