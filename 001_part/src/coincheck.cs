using UnityEngine;

public class coincheck : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		// The pickup only raises the flag; gamemanag adds the points on its next Update.
		if (other.gameObject.tag == "Player") {
			gamemanag.coinpick = 1;
			gameObject.SetActive(false);
		}
	}
}
