using UnityEngine;

/// <summary>
/// Railway crossing started by the train: lights, bell and closing barriers.
/// </summary>
public class CaleFerata : MonoBehaviour {

	public GameObject[] lights;
	public AudioSource bell;
	public Animation barriers;
	public string anim_name = "barrier_close";

	public void Initiate(){
		for (int i=0;i<lights.Length;i++){
			lights[i].SetActive(true);
		}
		bell.Play();
		barriers.Play(anim_name);
	}
}
