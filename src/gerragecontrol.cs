/*
 * Drives the car selection screen. Clicking a car shows its preview and highlight image, stores
 * the choice in the static carselection, and checks the PlayerPrefs unlock key for that car. A
 * locked car shows the purchase item and its lock image and disables the next button. purchaseItem
 * spends from the saved "score" total to unlock it, or opens the low-cash panel. The gameplay
 * manager reads carselection when its scene starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class gerragecontrol : MonoBehaviour {
	/// <summary>
	/// Index of the chosen car, shared with the gameplay scene and reset to 0 on each Start.
	/// Selection n from 1 uses Cars[n], LockImage[n-1] and the PlayerPrefs key "Car" plus n.
	/// </summary>
	public static int carselection;	public Button nextBtn;
	public Text score; 
	/// <summary>
	/// Working copy of the saved score used during a purchase.
	/// </summary>
	private int score_user;
	public GameObject[] Cars;
	public GameObject[] LockImage;
	public GameObject PurchaseItem;
	public GameObject LessCashPanel;
    public GameObject image1, image2, image3, image4;
    // Use this for initialization
    void Start () {
		score_user = 0;
		carselection = 0;
		// Only the first car preview is visible at start, matching carselection 0.
		for(int i=0;i<Cars.Length;i++)
		{
			Cars[i].gameObject.SetActive(false);
		}
		Cars [0].SetActive (true);
		// Shows the saved total, which rises when levels are completed.
		score.text = PlayerPrefs.GetInt ("score").ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		}
	public void next(){
		SceneManager.LoadScene("levelselection");
	}
	public void back(){
		SceneManager.LoadScene("MAINMENU");
	}
	/// <summary>
	/// The first car has no unlock key and is always selectable, so every lock image and the
	/// purchase item are hidden.
	/// </summary>
	public void Clickcar1()
	{
        image1.SetActive(true);
        image4.SetActive(false);
        image3.SetActive(false);
        image2.SetActive(false);

        carselection = 0;
		for(int i=0;i<Cars.Length;i++)
		{
			Cars[i].gameObject.SetActive(false);
		}
		Cars [0].gameObject.SetActive (true);
		PurchaseItem.gameObject.SetActive (false);
		for(int i=0;i<LockImage.Length;i++)
		{
			LockImage[i].gameObject.SetActive (false);
		}
		nextBtn.interactable = true;
	}
	public void Clickcar2()
	{
        image4.SetActive(false);
        image3.SetActive(false);
        image1.SetActive(false);
        image2.SetActive(true);


        carselection = 1;
		for(int i=0;i<Cars.Length;i++)
		{
			Cars[i].gameObject.SetActive(false);
		}
		Cars [1].gameObject.SetActive (true);
		// A missing key reads as 0, so the car counts as locked until a purchase writes 1.
		if (PlayerPrefs.GetInt ("Car1") != 1) {
			PurchaseItem.gameObject.SetActive (true);
			for(int i=0;i<LockImage.Length;i++)
			{
				LockImage[i].gameObject.SetActive (false);
				nextBtn.interactable = false;
			}
			// Shows the lock for this car after the loop has hidden all the others.
			LockImage [0].SetActive (true);
		}
		else {
			for(int i=0;i<LockImage.Length;i++)
			{
				LockImage[i].gameObject.SetActive (false);
			}
			PurchaseItem.gameObject.SetActive (false);
			LockImage [0].SetActive (false);
			nextBtn.interactable = true;
		}
	}
	public void Clickcar3()
	{
        image1.SetActive(false);
        image4.SetActive(false);
        image2.SetActive(false);
        image3.SetActive(true);


        carselection = 2;
		for(int i=0;i<Cars.Length;i++)
		{
			Cars[i].gameObject.SetActive(false);
		}
		Cars [2].gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("Car2") != 1) {
			for(int i=0;i<LockImage.Length;i++)
			{
				LockImage[i].gameObject.SetActive (false);
			}
			PurchaseItem.gameObject.SetActive (true);
			LockImage [1].SetActive (true);
			// A locked choice disables next, so the player cannot continue with an unbought car.
			nextBtn.interactable = false;
		}
		else {
			for(int i=0;i<LockImage.Length;i++)
			{
				LockImage[i].gameObject.SetActive (false);
			}
			PurchaseItem.gameObject.SetActive (false);
			LockImage [1].SetActive (false);
			nextBtn.interactable = true;
		}
	}
    public void Clickcar4()
    {
        image2.SetActive(false);
        image1.SetActive(false);
        image3.SetActive(false);
        image4.SetActive(true);


        carselection = 3;
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].gameObject.SetActive(false);
        }
        Cars[3].gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Car3") != 1)
        {
            for (int i = 0; i < LockImage.Length; i++)
            {
                LockImage[i].gameObject.SetActive(false);
            }
            PurchaseItem.gameObject.SetActive(true);
            LockImage[2].SetActive(true);
            nextBtn.interactable = false;
        }
        else
        {
            for (int i = 0; i < LockImage.Length; i++)
            {
                LockImage[i].gameObject.SetActive(false);
            }
            PurchaseItem.gameObject.SetActive(false);
            LockImage[2].SetActive(false);
            nextBtn.interactable = true;
        }
    }
    /// <summary>
    /// Unlike the other handlers, this one does not change image1 to image4.
    /// </summary>
    public void Clickcar5()
	{
		carselection = 4;
		for(int i=0;i<Cars.Length;i++)
		{
			Cars[i].gameObject.SetActive(false);
		}
		Cars [4].gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("Car4") != 1) {
			for(int i=0;i<LockImage.Length;i++)
			{
				LockImage[i].gameObject.SetActive (false);
			}
			PurchaseItem.gameObject.SetActive (true);
			LockImage [3].SetActive (true);
			nextBtn.interactable = false;
		}
		else {
			for(int i=0;i<LockImage.Length;i++)
			{
				LockImage[i].gameObject.SetActive (false);
			}
			PurchaseItem.gameObject.SetActive (false);
			LockImage [3].SetActive (false);
			nextBtn.interactable = true;
		}
	}
	/// <summary>
	/// Each branch checks the price against the saved score, subtracts it, writes the unlock key
	/// and refreshes the UI. Prices are 1000, 4000, 6000, 2000 and 2500 for selections 1 to 5. A
	/// score of 4500 with selection 2 leaves 500 and sets Car2 to 1. Selection 0 has no branch and
	/// does nothing.
	/// </summary>
	public void purchaseItem()
	{
		if (carselection == 1) {
			if (PlayerPrefs.GetInt ("score") >= 1000) {
				score_user = PlayerPrefs.GetInt ("score");
				score_user = score_user - 1000;
				PlayerPrefs.SetInt ("score", score_user);
				PlayerPrefs.SetInt ("Car1", 1);	
				score.text = PlayerPrefs.GetInt ("score").ToString ();
				PurchaseItem.gameObject.SetActive (false);
				LockImage [0].SetActive (false);
				nextBtn.interactable = true;
			} else {
				// The score is left unchanged; OK_lessCash closes this panel.
				LessCashPanel.SetActive(true);
			}
		}
		if (carselection == 2) {
			if (PlayerPrefs.GetInt ("score") >= 4000) {
				score_user = PlayerPrefs.GetInt ("score");
				score_user = score_user - 4000;
				PlayerPrefs.SetInt ("score", score_user);
				PlayerPrefs.SetInt ("Car2", 1);
				score.text = PlayerPrefs.GetInt ("score").ToString ();
				PurchaseItem.gameObject.SetActive (false);
				LockImage [1].SetActive (false);
				nextBtn.interactable = true;
			} else {
				LessCashPanel.SetActive(true);
			}
		}
		if (carselection == 3) {
			if (PlayerPrefs.GetInt ("score") >= 6000) {
				score_user = PlayerPrefs.GetInt ("score");
				score_user = score_user - 6000;
				PlayerPrefs.SetInt ("score", score_user);
				PlayerPrefs.SetInt ("Car3", 1);
				score.text = PlayerPrefs.GetInt ("score").ToString ();
				PurchaseItem.gameObject.SetActive (false);
				LockImage [2].SetActive (false);
				nextBtn.interactable = true;
			} else {
				LessCashPanel.SetActive(true);
			}
		}
		if (carselection == 4) {
			if (PlayerPrefs.GetInt ("score") >= 2000) {
				score_user = PlayerPrefs.GetInt ("score");
				score_user = score_user - 2000;
				PlayerPrefs.SetInt ("score", score_user);
				PlayerPrefs.SetInt ("Car4", 1);
				score.text = PlayerPrefs.GetInt ("score").ToString ();
				PurchaseItem.gameObject.SetActive (false);
				LockImage [3].SetActive (false);
				nextBtn.interactable = true;
			} else {
				LessCashPanel.SetActive(true);
			}
		}
		if (carselection == 5) {
			if (PlayerPrefs.GetInt ("score") >= 2500) {
				score_user = PlayerPrefs.GetInt ("score");
				score_user = score_user - 2500;
				PlayerPrefs.SetInt ("score", score_user);
				PlayerPrefs.SetInt ("Car5", 1);
				score.text = PlayerPrefs.GetInt ("score").ToString ();
				PurchaseItem.gameObject.SetActive (false);
				LockImage [4].SetActive (false);
				nextBtn.interactable = true;
			} else {
				LessCashPanel.SetActive(true);
			}
		}
	}
	public void OK_lessCash()
	{
		LessCashPanel.SetActive (false);
	}

}
