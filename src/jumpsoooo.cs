/*
 * Plays sound 3 on the tagged sound controller whenever an object tagged "Player" enters this
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class jumpsoooo : MonoBehaviour {

	public GameObject sound;
	void Start () {
		sound = GameObject.FindGameObjectWithTag ("soundcontol");
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			sound.GetComponent<soundmanager>().OnSoundPlay(3);
		}
	}
}
