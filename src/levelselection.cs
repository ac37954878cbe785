using UnityEngine;
using UnityEngine.SceneManagement;

public class levelselection : MonoBehaviour {

	/// <summary>
	/// A level button: gamemanag.Start reads the number back from "level" in the game scene.
	/// </summary>
	public void selectlevel(int level)
	{
		PlayerPrefs.SetInt("level", level);
		SceneManager.LoadScene("game");
	}
}
