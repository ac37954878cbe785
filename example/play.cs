using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds each scene the scripts expect, as the engine would load it from
/// its scene file, and turns a typed line into a click, a trigger or a key for a frame.
/// </summary>
public static class play {
	public const float frame = 1 / 60f;
	/// <summary>The scene's script: its public methods are the scene's buttons.</summary>
	public static MonoBehaviour script;
	static string scene;
	static Dictionary<string, Action> keys;
	static Dictionary<string, string> seen = new Dictionary<string, string>();
	static readonly string[] saved = new[] { "score", "level" }
		.Concat(Enumerable.Range(1, 16).Select(n => "level" + n)).Concat(Enumerable.Range(1, 4).Select(n => "Car" + n)).ToArray();

	/// <summary>Loads and builds the named scene; false for a scene that has no script here.</summary>
	public static bool load(string name)
	{
		SceneManager.LoadScene(name);
		return build();
	}

	static bool build()
	{
		scene = SceneManager.GetActiveScene().name;
		Console.WriteLine("scene: " + scene);
		keys = new Dictionary<string, Action>();
		if (scene == "garage") {
			var garage = make("garage", typeof(gerragecontrol)).GetComponent<gerragecontrol>();
			garage.Cars = row("Cars", 5, false);
			garage.LockImage = row("LockImage", 4, false);
			fill(garage);
			script = garage;
		} else if (scene == "levelselection") {
			script = make("levelselection", typeof(levelselection)).GetComponent<levelselection>();
		} else if (scene == "game") {
			var run = make("gamemanag", typeof(gamemanag)).GetComponent<gamemanag>();
			run.sound = run.soundonoff = make("sound", typeof(AudioSource), typeof(soundmanager));
			run.sound.tag = "soundcontol";
			run.sound.GetComponent<soundmanager>().clips = clips("sound", 4);
			run.players = row("players", 4, false, typeof(Renderer));
			fill(run);
			foreach (GameObject on in new[] { run.player, run.buttonoff, run.buttonoof, run.playersound })
				on.SetActive(true);
			GameObject body = run.animationplayer, finish = make("finish", typeof(Collider), typeof(levelcomplete)),
				jumppad = make("jumppad", typeof(Collider), typeof(jumpsoooo));
			body.tag = "Player";
			body.AddComponent<Collider>();
			body.AddComponent<hitcheck>().hitcount = make("hitcount", typeof(Text)).GetComponent<Text>();
			GameObject[] coins = row("coin", 200, true, typeof(Collider), typeof(coincheck)), obstacles = row("obstacle", 3, true, typeof(Collider));
			foreach (GameObject obstacle in obstacles)
				obstacle.tag = "Hit";
			int hits = 0;
			keys["coin"] = () => touch(body, coins.FirstOrDefault(c => c.activeSelf));
			keys["hit"] = () => touch(body, obstacles[hits++ % obstacles.Length]);
			keys["jump"] = () => touch(body, jumppad);
			keys["finish"] = () => touch(body, finish);
			script = run;
		} else if (scene == "ball") {
			make("ground", typeof(Collider)).GetComponent<Collider>().size = new Vector3(50, 1, 50);
			GameObject ball = make("ball", typeof(Collider), typeof(Rigidbody), typeof(AudioSource), typeof(BallControl));
			ball.transform.position = new Vector3(0, 1, 0);
			var control = ball.GetComponent<BallControl>();
			AudioClip[] hit = clips("hit", 3);
			control.hit1Sound = hit[0];
			control.hit2Sound = hit[1];
			control.hit3Sound = hit[2];
			keys["left"] = () => Input.axes["Horizontal"] = -1;
			keys["right"] = () => Input.axes["Horizontal"] = 1;
			keys["w"] = () => Input.keysDown.Add("w");
			keys["bump"] = () => ball.SendMessage("OnCollisionEnter");
			script = control;
		} else {
			Console.WriteLine("no script for the scene " + scene);
			return false;
		}
		foreach (var item in state())
			seen.TryAdd(item.Key, item.Value);
		return true;
	}

	static GameObject make(string name, params Type[] parts)
	{
		var o = new GameObject(name);
		foreach (Type part in parts)
			o.AddComponent(part);
		return o;
	}

	static GameObject[] row(string name, int count, bool active, params Type[] parts)
	{
		GameObject[] objects = Enumerable.Range(0, count).Select(i => make(name + i, parts)).ToArray();
		foreach (GameObject o in objects)
			o.SetActive(active);
		return objects;
	}

	static AudioClip[] clips(string name, int count) => Enumerable.Range(0, count).Select(i => new AudioClip(name + i)).ToArray();

	/// <summary>
	/// Fills each empty public field as the scene file would: a GameObject gets an inactive object named
	/// after the field, each at its own position; a Text or a Button gets an object holding one.
	/// </summary>
	static void fill(MonoBehaviour script)
	{
		int place = 0;
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (field.GetValue(script) != null) continue;
			if (field.FieldType == typeof(GameObject)) {
				GameObject o = make(field.Name);
				o.SetActive(false);
				o.transform.position = new Vector3(0, 0, ++place);
				field.SetValue(script, o);
			} else if (typeof(Component).IsAssignableFrom(field.FieldType)) {
				field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
			}
		}
	}

	/// <summary>Two colliders meet: each side's scripts get OnTriggerEnter with the other, as the engine sends it.</summary>
	static void touch(GameObject a, GameObject b)
	{
		if (b == null) return;
		a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
		b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
	}

	/// <summary>
	/// Carries out a typed line without running its frame: a scene key, a click on a public method of
	/// the scene's script (with an int argument where it takes one), or "wait S". Returns the frames to run.
	/// </summary>
	public static int act(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return 1;
		MethodInfo click = script.GetType().GetMethod(words[0]);
		if (keys.TryGetValue(words[0], out Action key)) {
			key();
		} else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			return (int)Math.Round(seconds / frame);
		} else if (click != null && click.DeclaringType == script.GetType() && click.GetParameters().Length == words.Length - 1 && words.Skip(1).All(word => int.TryParse(word, out _))) {
			// The engine's Button takes no click while it is not interactable.
			if (!(script is gerragecontrol garage && click.Name == "next" && !garage.nextBtn.interactable))
				click.Invoke(script, words.Skip(1).Select(word => (object)int.Parse(word)).ToArray());
		} else {
			Console.WriteLine("not known: " + line);
		}
		return 1;
	}

	/// <summary>A typed line and its frames; a scene the code loads is built first. False once that scene has no script here.</summary>
	public static bool line(string text)
	{
		int frames = act(text);
		for (int i = 0; i < frames; i++) {
			if (SceneManager.GetActiveScene().name != scene && !build()) return false;
			Engine.Frame(frame);
		}
		return true;
	}

	static Dictionary<string, string> state()
	{
		var now = new Dictionary<string, string> {
			["time scale"] = Time.timeScale.ToString(),
			["banners"] = string.Join(", ", admob.Admob.Instance().banners),
		};
		foreach (string key in saved)
			now["saved " + key] = PlayerPrefs.GetInt(key).ToString();
		foreach (GameObject o in Engine.objects) {
			now[o.name] = o.activeSelf ? "on" : "off";
			foreach (Component c in o.GetComponents<Component>()) {
				if (c is Text text) now[o.name + " text"] = text.text;
				if (c is Button button) now[o.name + " interactable"] = button.interactable.ToString();
				if (c is Renderer renderer) now[o.name + " renderer"] = renderer.enabled ? "on" : "off";
				if (c is Rigidbody body) now[o.name + " velocity"] = body.velocity + ", angular " + body.angularVelocity;
			}
		}
		return now;
	}

	/// <summary>What changed since the last call, a line each, and the sounds played since.</summary>
	public static List<string> changes()
	{
		Dictionary<string, string> now = state();
		var lines = now.Where(item => !seen.TryGetValue(item.Key, out string was) || was != item.Value).Select(item => item.Key + ": " + item.Value).ToList();
		foreach (AudioSource source in Engine.objects.SelectMany(o => o.GetComponents<AudioSource>())) {
			lines.AddRange(source.played.Select(clip => "played: " + clip.name));
			source.played.Clear();
		}
		foreach (var item in now)
			seen[item.Key] = item.Value;
		return lines;
	}
}
