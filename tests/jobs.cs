/*
 * Plays whole scenes through the example's play host as typed lines would, then checks the
 * scripts' fields, PlayerPrefs, Time.timeScale, the ad stub counters and the clips each
 * AudioSource recorded. That state lives in static fields, so fresh resets it before each test and
 * the assembly turns off parallel runs. The helpers chain: garage opens the character screen, run
 * clicks next and picks a level, and earn finishes a level-1 run after picking coins.
 */
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from cleared PlayerPrefs, no ad ready and the run flags down, and plays through the example's scenes.</summary>
public abstract class fresh {
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one.
	/// </summary>
	protected fresh()
	{
		PlayerPrefs.DeleteAll();
		// A finished, failed or paused run leaves timeScale at 0, which would freeze
		// Engine.Frame's deltaTime and every Invoke timer in the next test.
		Time.timeScale = 1;
		gamemanag.coinpick = gamemanag.levelcomplete = gamemanag.levelfailed = 0;
		Advertisement.ready = HZInterstitialAd.available = HZVideoAd.available = false;
		Advertisement.shown = HZInterstitialAd.shown = HZVideoAd.shown = 0;
		admob.Admob.Instance().banners.Clear();
	}

	protected static gerragecontrol garage()
	{
		play.load("garage");
		// The empty line runs one frame, in which Engine.Frame calls the new script's Start, so
		// the screen is set up before a test reads it.
		play.line("");
		return (gerragecontrol)play.script;
	}

	/// <summary>From the character screen with the first character, through the level selection into a run.</summary>
	protected static gamemanag run(int level)
	{
		garage();
		play.line("next");
		// selectlevel loads the game scene; play.line then builds it before running the frame, so
		// the script returned has already started.
		play.line("selectlevel " + level);
		return (gamemanag)play.script;
	}

	/// <summary>Earns points as a player does: a run of level 1 with the coins picked up, then the finish line.</summary>
	protected static void earn(int coins)
	{
		run(1);
		for (int i = 0; i < coins; i++)
			play.line("coin");
		play.line("finish");
	}

	protected static string scene => SceneManager.GetActiveScene().name;
	/// <summary>
	/// Nothing here calls play.changes, which would clear this list, so it holds every clip played
	/// since the scene was built.
	/// </summary>
	protected static System.Collections.Generic.List<AudioClip> played(gamemanag run) => run.sound.GetComponent<AudioSource>().played;
	protected static AudioClip clip(gamemanag run, int n) => run.sound.GetComponent<soundmanager>().clips[n];
	protected static System.Collections.Generic.HashSet<string> banners => admob.Admob.Instance().banners;
}

public class jobs : fresh {
	[Fact]
	public void the_character_screen_opens_on_the_first_character_with_the_saved_total()
	{
		earn(3);
		garage();
		play.line("Clickcar3");
		// Loading the garage again rebuilds its objects, so these checks see only what Start sets,
		// the static carselection included.
		gerragecontrol g = garage();
		Assert.Equal(0, gerragecontrol.carselection);
		Assert.Equal(new[] { true, false, false, false, false }, g.Cars.Select(c => c.activeSelf));
		Assert.Equal("30", g.score.text);
	}

	[Fact]
	public void a_locked_character_shows_the_prompt_and_the_first_is_always_playable()
	{
		gerragecontrol g = garage();
		// Cars counts from 0 and LockImage from the second character, so button 4 is Cars[3] and
		// LockImage[2].
		play.line("Clickcar4");
		Assert.Equal(3, gerragecontrol.carselection);
		Assert.Equal(new[] { false, false, false, true, false }, g.Cars.Select(c => c.activeSelf));
		Assert.True(g.PurchaseItem.activeSelf);
		Assert.Equal(new[] { false, false, true, false }, g.LockImage.Select(l => l.activeSelf));
		Assert.False(g.nextBtn.interactable);
		play.line("Clickcar1");
		Assert.False(g.PurchaseItem.activeSelf);
		Assert.DoesNotContain(g.LockImage, l => l.activeSelf);
		Assert.True(g.nextBtn.interactable);
	}

	[Fact]
	public void buying_a_character_spends_its_price_and_keeps_it_unlocked()
	{
		earn(100);
		gerragecontrol g = garage();
		play.line("Clickcar2");
		play.line("purchaseItem");
		// 100 coins at 10 points make 1000, and the score ending at 0 shows that is the price.
		Assert.Equal(0, PlayerPrefs.GetInt("score"));
		Assert.Equal("0", g.score.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
		Assert.False(g.PurchaseItem.activeSelf);
		Assert.False(g.LockImage[0].activeSelf);
		Assert.True(g.nextBtn.interactable);
		g = garage();
		play.line("Clickcar2");
		Assert.False(g.PurchaseItem.activeSelf);
		Assert.True(g.nextBtn.interactable);
		play.line("next");
		Assert.Equal("levelselection", scene);
	}

	[Fact]
	public void next_and_back_leave_the_character_screen()
	{
		garage();
		play.line("next");
		Assert.Equal("levelselection", scene);
		garage();
		// back loads MAINMENU, a scene play has no script for, so line returns false.
		Assert.False(play.line("back"));
		Assert.Equal("MAINMENU", scene);
	}

	[Fact]
	public void picking_a_level_saves_it_and_loads_the_game()
	{
		play.load("levelselection");
		play.line("selectlevel 7");
		Assert.Equal(7, PlayerPrefs.GetInt("level"));
		Assert.Equal("game", scene);
		Assert.IsType<gamemanag>(play.script);
	}

	[Fact]
	public void a_run_starts_on_its_levels_scenery_and_hands_over_after_the_intro()
	{
		earn(1);
		Assert.Equal(0, Time.timeScale);
		gamemanag m = run(7);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, gamemanag.userscore);
		Assert.All(new[] { m.slide2, m.plane7, m.level2object, m.level7object, m.joshpher, m.animationplayer1 }, o => Assert.True(o.activeSelf));
		Assert.False(m.slide1.activeSelf);
		// fill gives each GameObject field its own z, so an equal position means the player was
		// moved onto that marker.
		Assert.Equal(m.level7starting.transform.position, m.player.transform.position);
		Assert.Equal(new[] { true, false, false, false }, m.players.Select(p => p.GetComponent<Renderer>().enabled));
		// 4.9 seconds is 294 frames and 0.1 another 6, so the handover must come after frame 294
		// and by frame 300, five seconds in.
		play.line("wait 4.9");
		Assert.False(m.animationplayer.activeSelf);
		play.line("wait 0.1");
		Assert.True(m.animationplayer.activeSelf);
		Assert.False(m.player.activeSelf);
	}

	[Fact]
	public void each_coin_adds_ten_points()
	{
		gamemanag m = run(1);
		// Coins count even during the intro: touch still sends to the coin while animationplayer
		// is inactive, and coincheck reads only the player's tag.
		play.line("coin");
		play.line("coin");
		Assert.Equal(20, gamemanag.userscore);
		Assert.Equal("20", m.coin.text);
	}

	[Fact]
	public void the_third_hit_fails_the_level_and_saves_no_points()
	{
		Advertisement.ready = true;
		gamemanag m = run(1);
		play.line("coin");
		// Until the intro ends animationplayer is inactive, so SendMessage drops the hits; waiting
		// five seconds lets them reach hitcheck.
		play.line("wait 5");
		play.line("hit");
		play.line("hit");
		Assert.Equal("2", m.animationplayer.GetComponent<hitcheck>().hitcount.text);
		Assert.False(m.levelfailedpanel.activeSelf);
		play.line("hit");
		Assert.Equal(3, played(m).Count(c => c == clip(m, 1)));
		Assert.Equal(0, Time.timeScale);
		Assert.True(m.levelfailedpanel.activeSelf);
		Assert.False(m.animationplayer.activeSelf);
		Assert.False(m.buttonon.activeSelf || m.buttonoff.activeSelf);
		Assert.Equal(1, Advertisement.shown);
		Assert.Contains("defaultBanner", banners);
		play.line("wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void finishing_saves_the_level_and_adds_the_run_score_once()
	{
		gamemanag m = run(3);
		play.line("coin");
		play.line("coin");
		play.line("finish");
		play.line("wait 1");
		Assert.Equal(clip(m, 3), played(m).Last());
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("level3"));
		Assert.True(m.levelcompletePanel.activeSelf);
		Assert.False(m.buttonon.activeSelf || m.buttonoff.activeSelf);
		Assert.Contains("defaultBanner", banners);
		Assert.Equal(20, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void pause_stops_time_and_the_intro_until_resume()
	{
		Advertisement.ready = true;
		gamemanag m = run(1);
		play.line("pause");
		// At timeScale 0 deltaTime is 0, so these 360 frames leave the intro's timer where it was.
		play.line("wait 6");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Advertisement.shown);
		Assert.Contains("defaultBanner", banners);
		Assert.True(m.resumePanel.activeSelf);
		Assert.False(m.buttonon.activeSelf || m.buttonoff.activeSelf);
		Assert.False(m.animationplayer.activeSelf);
		play.line("onresume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(m.resumePanel.activeSelf);
		Assert.True(m.buttonon.activeSelf && m.buttonoff.activeSelf);
		Assert.Empty(banners);
		play.line("wait 5");
		Assert.True(m.animationplayer.activeSelf);
	}

	[Fact]
	public void leaving_a_run_takes_the_banner_down_and_loads_the_next_scene()
	{
		foreach (var (button, next) in new[] { ("onrestart", "levelselection"), ("onnext", "levelselection"), ("home", "mainmenu") }) {
			run(1);
			play.line("finish");
			Assert.NotEmpty(banners);
			play.line(button);
			Assert.Empty(banners);
			Assert.Equal(next, scene);
		}
	}

	[Fact]
	public void sound_and_settings_buttons_show_one_of_each_pair()
	{
		gamemanag m = run(1);
		play.line("soundoff");
		Assert.Equal((false, true, false), (m.soundonoff.activeSelf, m.buttonon.activeSelf, m.buttonoff.activeSelf));
		play.line("soundon");
		Assert.Equal((true, false, true), (m.soundonoff.activeSelf, m.buttonon.activeSelf, m.buttonoff.activeSelf));
		play.line("soundfoff");
		Assert.Equal((false, true, false), (m.playersound.activeSelf, m.buttonoon.activeSelf, m.buttonoof.activeSelf));
		play.line("sounddon");
		Assert.Equal((true, false, true), (m.playersound.activeSelf, m.buttonoon.activeSelf, m.buttonoof.activeSelf));
		play.line("settingpa");
		Assert.True(m.settingpanel.activeSelf);
		play.line("okk");
		Assert.False(m.settingpanel.activeSelf);
	}

	[Fact]
	public void a_hit_plays_the_hit_clip_and_nothing_while_the_sound_is_off()
	{
		gamemanag m = run(1);
		play.line("wait 5");
		play.line("hit");
		Assert.Equal(clip(m, 1), played(m).Single());
		// soundoff deactivates the object holding the AudioSource, which play also stored as
		// soundonoff, and Play records nothing on an inactive object.
		play.line("soundoff");
		play.line("hit");
		Assert.Single(played(m));
	}

	[Fact]
	public void the_jump_pad_plays_sound_three_and_tells_the_run_nothing()
	{
		gamemanag m = run(1);
		// The jump pad gets OnTriggerEnter from the body even during the intro, since touch sends
		// to both sides and only an inactive side is skipped.
		play.line("jump");
		Assert.Equal(clip(m, 3), played(m).Single());
		Assert.Equal(1, Time.timeScale);
		Assert.False(m.levelcompletePanel.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("level1"));
	}

	[Fact]
	public void the_ball_rolls_with_the_axis_and_jumps_only_from_the_ground()
	{
		play.load("ball");
		// Placed at y 1 with a unit box, the ball rests on the ground's top at 0.5 from the first
		// frame.
		play.line("");
		var ball = (BallControl)play.script;
		Rigidbody body = ball.GetComponent<Rigidbody>();
		play.line("left");
		// The axis holds for one frame only, since Engine.Frame clears Input after it.
		Assert.Equal(ball.rotationSpeed * play.frame, body.angularVelocity.z, 3);
		play.line("w");
		// Engine.Frame moves bodies before Update, so the jump's velocity is read before gravity
		// takes any of it.
		Assert.Equal(ball.jumpHeight, body.velocity.y);
		play.line("wait 0.2");
		play.line("w");
		// The 12 frames of wait 0.2 take about 1.96 off the jump, so a second w in the air must
		// leave it well below jumpHeight.
		Assert.True(body.velocity.y < ball.jumpHeight - 1);
		play.line("wait 2");
		// Two more seconds bring the ball back down, where fall zeroes its vertical velocity.
		Assert.Equal(0, body.velocity.y);
		play.line("w");
		Assert.Equal(ball.jumpHeight, body.velocity.y);
	}

	[Fact]
	public void a_bump_plays_one_hit_sound_at_a_pitch_near_one()
	{
		play.load("ball");
		play.line("");
		var ball = (BallControl)play.script;
		AudioSource source = ball.GetComponent<AudioSource>();
		play.line("bump");
		Assert.Contains(source.played.Single(), new[] { ball.hit1Sound, ball.hit2Sound, ball.hit3Sound });
		Assert.InRange(source.pitch, 0.9f, 1.1f);
	}
}

public class rules : fresh {
	[Fact]
	public void a_locked_characters_next_click_stays_on_the_garage()
	{
		garage();
		play.line("Clickcar3");
		// play.act skips the next click while nextBtn is not interactable, as the engine's Button
		// would.
		play.line("next");
		Assert.Equal("garage", scene);
	}

	[Fact]
	public void too_few_points_only_open_the_less_cash_panel()
	{
		earn(99);
		gerragecontrol g = garage();
		play.line("Clickcar2");
		play.line("purchaseItem");
		Assert.True(g.LessCashPanel.activeSelf);
		Assert.Equal(990, PlayerPrefs.GetInt("score"));
		Assert.Equal(0, PlayerPrefs.GetInt("Car1"));
		Assert.True(g.PurchaseItem.activeSelf);
		Assert.False(g.nextBtn.interactable);
		play.line("OK_lessCash");
		Assert.False(g.LessCashPanel.activeSelf);
	}

	[Fact]
	public void two_pickups_in_one_frame_both_count()
	{
		gamemanag m = run(1);
		// act carries out a line without a frame, so both pickups land before one Update adds
		// them.
		play.act("coin");
		play.act("coin");
		Engine.Frame(play.frame);
		Assert.Equal("20", m.coin.text);
	}

	[Fact]
	public void without_a_saved_level_no_scenery_is_on_and_no_level_is_recorded()
	{
		garage();
		play.load("game");
		play.line("");
		var m = (gamemanag)play.script;
		Assert.DoesNotContain(typeof(gamemanag).GetFields().Where(f => f.Name.StartsWith("slide") || f.Name.StartsWith("plane") || f.Name.StartsWith("lev")),
			f => f.GetValue(m) is GameObject o && o.activeSelf);
		play.line("finish");
		Assert.DoesNotContain(Enumerable.Range(1, 16), n => PlayerPrefs.GetInt("level" + n) == 1);
	}

	[Fact]
	public void one_ad_shows_unity_ads_first_then_the_heyzap_interstitial_then_the_video()
	{
		Advertisement.ready = HZInterstitialAd.available = HZVideoAd.available = true;
		earn(0);
		Assert.Equal((1, 0, 0), (Advertisement.shown, HZInterstitialAd.shown, HZVideoAd.shown));
		Advertisement.ready = false;
		earn(0);
		Assert.Equal((1, 1, 0), (Advertisement.shown, HZInterstitialAd.shown, HZVideoAd.shown));
		HZInterstitialAd.available = false;
		earn(0);
		Assert.Equal((1, 1, 1), (Advertisement.shown, HZInterstitialAd.shown, HZVideoAd.shown));
	}
}
