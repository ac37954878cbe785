using UnityEngine;

public class coincheck : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		// The pickup only counts itself; gamemanag adds the points on its next Update.
		if (other.gameObject.tag == "Player") {
			gamemanag.coinpick++;
			gameObject.SetActive(false);
		}
	}
}
