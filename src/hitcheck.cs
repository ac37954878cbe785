/*
 * Counts trigger contacts with objects tagged "Hit", playing sound 1 and updating the label each
 * time; the third contact sets gamemanag.levelfailed and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class hitcheck : MonoBehaviour {
	public Text hitcount;
	public GameObject sound;
	private int count;
	void Start () {
		sound = GameObject.FindGameObjectWithTag ("soundcontol");
		count = 0;
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Hit") {
			sound.GetComponent<soundmanager>().OnSoundPlay(1);
			count+=1;
			hitcount.text = ""+count;
			if(count>=3){
				gamemanag.levelfailed = 1;
				print("levelfailed");
				Time.timeScale=0;
			}
		}
	}
}
