/*
 * Runs one gameplay scene. Start reads the saved level number and the car chosen in the garage,
 * shows the matching vehicle and cutscene objects, switches on that level's scenery and moves the
 * player to its start point. Update then polls static fields that other scripts set (coin pickups,
 * level complete, level failed). It updates the score label, shows result panels and ads, and
 * clears each flag so its handling runs once. The public methods are button handlers for pause,
 * resume, restart, home, sound and settings, and levelcomp records the finished level in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class gamemanag : MonoBehaviour {
	/// <summary>
	/// Each pickup adds 1 to this, and the next frame adds 10 points for each, so pickups in the
	/// same frame all count.
	/// </summary>
	public static int coinpick=0;
	public Text coin;
	public GameObject levelcompletePanel;
	public GameObject player;
	public GameObject animationplayer;
	public GameObject levelfailedpanel;
	public GameObject levl1object;
	public GameObject level2object;
	public GameObject level3object;
	public GameObject level4object;
	public GameObject level5object;
	public GameObject level6object;
	public GameObject level7object;
	public GameObject level8object;
	public GameObject level9object;
	public GameObject level10object;
	public GameObject level16;
	public GameObject player1;
	public GameObject player2;
	public GameObject resumePanel;
	public GameObject cameraaa;
	public GameObject joshpher;
	public GameObject girlskidingg;
	public GameObject talkato;
	public GameObject girlskiding2;
	public GameObject animationplayer1;
	public GameObject animationplayer2;
	public GameObject animationplayer3;
	public GameObject animationplayer4;
	public GameObject plane1;
	public GameObject plane2;
	public GameObject plane3;
	public GameObject plane4;
	public GameObject plane5;
	public GameObject plane6;
	public GameObject plane7;
	public GameObject plane8;
	public GameObject plane9;
	public GameObject plane10;
	public GameObject level1starting;
	public GameObject level2starting;
	public GameObject level3starting;
	public GameObject level4starting;
	public GameObject level5starting;
	public GameObject level6starting;
	public GameObject level7starting;
	public GameObject level8starting;
	public GameObject level9starting;
	public GameObject level10starting;
	public GameObject slide1,slide2,slide3,slide4,slide5;
	public GameObject soundonoff;
	public GameObject buttonon;
	public GameObject buttonoff;

	public GameObject settingpanel;
	public GameObject playersound;
	public GameObject buttonoon;
	public GameObject buttonoof;
	/// <summary>
	/// Points earned in the current run: set to 0 in Start, raised in Update from coinpick, and
	/// added to the saved "score" total when the level is completed.
	/// </summary>
	public static int userscore;
	/// <summary>
	/// Set to 1 by the finish trigger; Update handles it in the next frame and sets it back to 0,
	/// so the sound, panel, ads and score save happen once per completion.
	/// </summary>
	public static int levelcomplete;
	/// <summary>
	/// Set to 1 by another script, for example after the third hazard hit; Update shows the failed
	/// panel and ads and then resets it to 0.
	/// </summary>
	public static int levelfailed;
	/// <summary>
	/// Cleared in Start and set to 1 by onrestart before the level selection scene loads.
	/// </summary>
	public static int restart;
	public GameObject[] players;
	public GameObject sound;
	/// <summary>
	/// Level number read from the PlayerPrefs key "level" in Start; it chooses both the scenery set
	/// up in Start and the key that levelcomp writes.
	/// </summary>
	private int getLevel;
	private int levlcompchecker;
	void Start () {
		// Found by tag each time the scene starts; Update and the trigger scripts call
		// soundmanager.OnSoundPlay on this object.
		sound = GameObject.FindGameObjectWithTag ("soundcontol");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		getLevel = PlayerPrefs.GetInt ("level");
		// Time.timeScale persists across scene loads, and the pause, failure and completion paths
		// set it to 0, so it is put back to 1 here.
		Time.timeScale = 1;
		levlcompchecker = 0;
		userscore = 0;
		restart = 0;
		// gerragecontrol.carselection picks which of the four renderers under players stays
		// visible, and the other three renderers are switched off; players[0] is activated in
		// every case. A value outside 0 to 3 matches no branch and leaves the renderers as the
		// scene set them.
		if(gerragecontrol.carselection == 0)
		{
			players[0].SetActive(true);
			players[0].GetComponent<Renderer>().enabled = true;
			players[1].GetComponent<Renderer>().enabled = false;
			players[2].GetComponent<Renderer>().enabled = false;
			players[3].GetComponent<Renderer>().enabled = false;
		}
		if(gerragecontrol.carselection == 1)
		{
			players[0].SetActive(true);
			players[1].GetComponent<Renderer>().enabled = true;
			players[0].GetComponent<Renderer>().enabled = false;
			players[2].GetComponent<Renderer>().enabled = false;
			players[3].GetComponent<Renderer>().enabled = false;
		}

		if(gerragecontrol.carselection == 2)
		{
			players[0].SetActive(true);
			players[2].GetComponent<Renderer>().enabled = true;
			players[1].GetComponent<Renderer>().enabled = false;
			players[0].GetComponent<Renderer>().enabled = false;
			players[3].GetComponent<Renderer>().enabled = false;
		}
		if(gerragecontrol.carselection == 3)
		{
			players[0].SetActive(true);
			players[3].GetComponent<Renderer>().enabled = true;
			players[2].GetComponent<Renderer>().enabled = false;
			players[1].GetComponent<Renderer>().enabled = false;
			players[0].GetComponent<Renderer>().enabled = false;
		}

		//player selection

		if (gerragecontrol.carselection == 0) {
			// Each car choice also turns on its own character and animation object, then schedules
			// a handler that swaps player for animationplayer after 5, 7, 10 or 7 seconds.
			joshpher.SetActive(true);
			animationplayer1.SetActive(true);
			// Invoke waits in scaled time, so while the game is paused with timeScale 0 the swap
			// is held back.
			Invoke ("off", 5);
		}
		if (gerragecontrol.carselection == 1) {
			girlskidingg.SetActive(true);
			animationplayer2.SetActive(true);
			Invoke ("secondoff", 7);
		}
		
		if (gerragecontrol.carselection == 2) {
			talkato.SetActive(true);
			animationplayer3.SetActive(true);
			Invoke ("thirdoff", 10);
		}
		
		if (gerragecontrol.carselection == 3) {
			girlskiding2.SetActive(true);
			animationplayer4.SetActive(true);
			Invoke ("forthoffdoff", 7);
		}

		/// level objects activation
		if(getLevel == 1)
		{

			// Each branch turns on a slide, a plane and one or more level objects, then places the
			// player at a start marker by copying both position and rotation. For example, level 6
			// uses slide1, plane6, level4object and level10object with level6starting. A level
			// with no branch, including 0 when the key was never saved, activates nothing and
			// leaves the player where the scene placed it.
			slide5.SetActive (true);
			level5object.SetActive(true);
			level2object.SetActive(true);
			plane5.SetActive(true);
			player.transform.position=level1starting.transform.position;
			player.transform.rotation=level1starting.transform.rotation;
		}
		else if(getLevel == 2)
		{
			slide2.SetActive(true);
			level2object.SetActive(true);
			plane2.SetActive(true);
			player.transform.position=level2starting.transform.position;
			player.transform.rotation=level2starting.transform.rotation;
		}
		else if(getLevel == 3)
		{
			slide3.SetActive(true);
			level3object.SetActive(true);
			plane3.SetActive(true);
			player.transform.position=level3starting.transform.position;
			player.transform.rotation=level3starting.transform.rotation;
		}
		else if(getLevel == 4)
		{
			slide4.SetActive(true);
			level4object.SetActive(true);
			plane4.SetActive(true);
			player.transform.position=level4starting.transform.position;
			player.transform.rotation=level4starting.transform.rotation;
		}
		else if(getLevel == 5)
		{
			levl1object.SetActive(true);
			slide1.SetActive(true);
			plane1.SetActive(true);
			player.transform.position=level5starting.transform.position;
			player.transform.rotation=level5starting.transform.rotation;
		}
		else if(getLevel == 6)
		{
			slide1.SetActive(true);
			level4object.SetActive(true);
			level10object.SetActive(true);
			plane6.SetActive(true);
			player.transform.position=level6starting.transform.position;
			player.transform.rotation=level6starting.transform.rotation;
		}
		else if(getLevel == 7)
		{
			slide2.SetActive(true);
			plane7.SetActive(true);
			level2object.SetActive(true);
			level7object.SetActive(true);
			player.transform.position=level7starting.transform.position;
			player.transform.rotation=level7starting.transform.rotation;
		}
		else if(getLevel == 8)
		{
			slide3.SetActive(true);
			level8object.SetActive(true);
			plane8.SetActive(true);
			player.transform.position=level8starting.transform.position;
			player.transform.rotation=level8starting.transform.rotation;
		}
		else if(getLevel == 9)
		{
			slide4.SetActive(true);
			plane9.SetActive(true);
			level9object.SetActive(true);
			player.transform.position=level9starting.transform.position;
			player.transform.rotation=level9starting.transform.rotation;
		}
		else if(getLevel == 10)
		{
			slide5.SetActive(true);
			plane10.SetActive(true);
			level4object.SetActive(true);
			level10object.SetActive(true);
			player.transform.position=level10starting.transform.position;
			player.transform.rotation=level10starting.transform.rotation;
		}
		else if(getLevel == 11)
		{
			// Levels 11 to 16 reuse scenery pieces from the first ten levels and all start from
			// level1starting.
			plane3.SetActive(true);
			slide1.SetActive(true);
			levl1object.SetActive(true);
			player.transform.position=level1starting.transform.position;
			player.transform.rotation=level1starting.transform.rotation;
		}
		else if(getLevel == 12)
		{
			plane1.SetActive(true);
			slide2.SetActive(true);
			level2object.SetActive(true);
			player.transform.position=level1starting.transform.position;
			player.transform.rotation=level1starting.transform.rotation;
		}
		else if(getLevel == 13)
		{
			plane7.SetActive(true);
			slide3.SetActive(true);
			level4object.SetActive(true);
			level10object.SetActive(true);
			player.transform.position=level1starting.transform.position;
			player.transform.rotation=level1starting.transform.rotation;
		}
		else if(getLevel == 14)
		{
			plane9.SetActive(true);
			slide4.SetActive(true);
			level3object.SetActive(true);
			player.transform.position=level1starting.transform.position;
			player.transform.rotation=level1starting.transform.rotation;
		}
		else if(getLevel == 15)
		{
			plane10.SetActive(true);
			slide5.SetActive(true);
			level9object.SetActive(true);
			player.transform.position=level1starting.transform.position;
			player.transform.rotation=level1starting.transform.rotation;
		}
		else if(getLevel == 16)
		{
			// Only level 16 uses the separate level16 object.
			level16.SetActive(true);
			plane3.SetActive(true);
			slide1.SetActive(true);
			player.transform.position=level1starting.transform.position;
			player.transform.rotation=level1starting.transform.rotation;
		}


	}
	
	
	void Update () {
		// Converts pickups gathered since the last frame into points. With userscore 40 and
		// coinpick 2, userscore becomes 60 and the label shows 60.
		if(coinpick>0)
		{
			userscore+=10*coinpick;
			coin.text=""+userscore;
			coinpick=0;
		}
		// Update still runs while timeScale is 0, so this flag is seen even after the finish
		// trigger freezes time.
		if(levelcomplete==1){      
			
			sound.GetComponent<soundmanager>().OnSoundPlay(3); //level complete
			// Marks the level as done in PlayerPrefs before the panel appears.
			levelcomp();
			levlcompchecker=1;
			levelcompletePanel.SetActive(true);
			buttonon.SetActive(false);
			buttonoff.SetActive(false);
			// Tries Unity Ads first, then a Heyzap interstitial, then a Heyzap video, showing at
			// most one of them; the AdMob banner below is shown whatever the outcome.
			if (Advertisement.IsReady ()) {
				Advertisement.Show (); 
			} else if (Heyzap.HZInterstitialAd.isAvailable()) {
				Heyzap.HZInterstitialAd.show();
			} else if (Heyzap.HZVideoAd.isAvailable()) {
				Heyzap.HZVideoAd.show();
			}
			admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
			// Adds this run to the saved total: 500 stored plus 120 earned saves 620.
			// gerragecontrol spends from the same key.
			int total = PlayerPrefs.GetInt("score");
			total=total+userscore;
			print(total);
			PlayerPrefs.SetInt("score",total);
			levelcomplete=0;
		}
		
		if(levelfailed==1){
			levelfailedpanel.SetActive(true);
			// Unlike completion, failure also hides animationplayer, and no score is saved on this
			// path.
			animationplayer.SetActive(false);
			buttonon.SetActive(false);
			buttonoff.SetActive(false);
			if (Advertisement.IsReady ()) {
				Advertisement.Show (); 
			} else if (Heyzap.HZInterstitialAd.isAvailable()) {
				Heyzap.HZInterstitialAd.show();
			} else if (Heyzap.HZVideoAd.isAvailable()) {
				Heyzap.HZVideoAd.show();
			}
			admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
			levelfailed=0;
		}
		
	}
	
	
	
	/// <summary>
	/// Each handler that leaves the scene removes the "defaultBanner" banner first so it does not
	/// stay on screen in the next scene.
	/// </summary>
	public void onrestart(){
		restart=1;
		admob.Admob.Instance ().removeBanner ("defaultBanner");
		SceneManager.LoadScene("levelselection");
	}
	public void onnext(){
		admob.Admob.Instance().removeBanner("defaultBanner");
		SceneManager.LoadScene("levelselection");
	}
	
	/// <summary>
	/// Freezes gameplay by setting timeScale to 0, which also holds back pending Invoke calls;
	/// onresume sets it back to 1.
	/// </summary>
	public void pause(){
		Time.timeScale = 0;
		if (Advertisement.IsReady ()) {
			Advertisement.Show (); 
		}
		// Removing before showing keeps a single banner under the same name if pause is pressed
		// again.
		admob.Admob.Instance().removeBanner("defaultBanner");
		admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
		resumePanel.SetActive(true);
		buttonon.SetActive(false);
		buttonoff.SetActive(false);
	}
	
	public void onresume(){
		Time.timeScale = 1;
		resumePanel.SetActive(false);
		// Brings back both sound buttons that pause hid.
		buttonon.SetActive(true);
		buttonoff.SetActive(true);
		admob.Admob.Instance().removeBanner("defaultBanner");
	}
	
	public void home(){
		admob.Admob.Instance().removeBanner("defaultBanner");
		SceneManager.LoadScene("mainmenu");
	}
	
	/// <summary>
	/// off, secondoff, thirdoff and forthoffdoff all do the same swap; they differ only in which
	/// Invoke schedules them.
	/// </summary>
	void off(){
		animationplayer.SetActive(true);
		
		player.SetActive(false);
		
	}
	
	void secondoff(){
		animationplayer.SetActive(true);
		
		player.SetActive(false);
		
	}
	
	void thirdoff(){
		animationplayer.SetActive(true);
		
		player.SetActive(false);
		
	}
	void forthoffdoff(){
		animationplayer.SetActive(true);
		
		player.SetActive(false);
		
	}
	
	/// <summary>
	/// soundon and soundoff toggle soundonoff and swap which of buttonon and buttonoff is visible,
	/// so after either call exactly one of them shows.
	/// </summary>
	public void soundon(){
		soundonoff.SetActive(true);
		buttonoff.SetActive(true);
		buttonon.SetActive(false);
	}
	
	public void soundoff(){
		soundonoff.SetActive(false);
		buttonon.SetActive(true);
		buttonoff.SetActive(false);
	}
	
	public void settingpa(){
		settingpanel.SetActive(true);
	}
	
	public void okk(){
		settingpanel.SetActive(false);
	}
	
	/// <summary>
	/// Same toggle pattern for playersound, using buttonoon and buttonoof.
	/// </summary>
	public void sounddon(){
		playersound.SetActive(true);
		buttonoof.SetActive(true);
		buttonoon.SetActive(false);
	}
	
	public void soundfoff(){
		playersound.SetActive(false);
		buttonoon.SetActive(true);
		buttonoof.SetActive(false);
	}
	
	/// <summary>
	/// Writes 1 under "level" plus the level number, from level1 to level16; any other getLevel
	/// writes nothing. Update calls it when the completion flag is seen.
	/// </summary>
	public void levelcomp(){
		
		if(getLevel == 1)
		{
			PlayerPrefs.SetInt("level1",1);
		}
		else if(getLevel == 2)
		{
			PlayerPrefs.SetInt("level2",1);
		}
		else if(getLevel == 3)
		{
			PlayerPrefs.SetInt("level3",1);
		}
		else if(getLevel == 4)
		{
			PlayerPrefs.SetInt("level4",1);
		}
		else if(getLevel == 5)
		{
			PlayerPrefs.SetInt("level5",1);
		}
		else if(getLevel == 6)
		{
			PlayerPrefs.SetInt("level6",1);
		}
		else if(getLevel == 7)
		{
			PlayerPrefs.SetInt("level7",1);
		}
		else if(getLevel == 8)
		{
			PlayerPrefs.SetInt("level8",1);
		}
		else if(getLevel == 9)
		{
			PlayerPrefs.SetInt("level9",1);
		}
		else if(getLevel == 10)
		{
			PlayerPrefs.SetInt("level10",1);
		}
		else if(getLevel == 11)
		{
			PlayerPrefs.SetInt("level11",1);
		}
		else if(getLevel == 12)
		{
			PlayerPrefs.SetInt("level12",1);
		}
		else if(getLevel == 13)
		{
			PlayerPrefs.SetInt("level13",1);
		}
		else if(getLevel == 14)
		{
			PlayerPrefs.SetInt("level14",1);
		}
		else if(getLevel == 15)
		{
			PlayerPrefs.SetInt("level15",1);
		}
		else if(getLevel == 16)
		{
			PlayerPrefs.SetInt("level16",1);
		}
		
	}
	
	
}
