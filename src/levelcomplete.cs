/*
 * When the "Player" tagged object enters this trigger, it plays sound 3, sets
 * gamemanag.levelcomplete and freezes time for the manager's Update to handle.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelcomplete : MonoBehaviour {
	public GameObject sound;
	void Start () {
		sound = GameObject.FindGameObjectWithTag ("soundcontol");
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			sound.GetComponent<soundmanager>().OnSoundPlay(3); //level complete
			print ("abc");
			gamemanag.levelcomplete=1;
			Time.timeScale=0;
		}
	}
}
