// The engine's part: builds the scene named by the first argument (default "garage") and runs its
// first frame, then one frame for each typed line, printing what changed after each. The saved keys
// are kept beside the build between runs, as a device keeps them.
UnityEngine.PlayerPrefs.Keep(System.IO.Path.Combine(System.AppContext.BaseDirectory, "playerprefs.txt"));
string line = "";
if (play.load(args.Length > 0 ? args[0] : "garage"))
	do {
		if (!play.line(line)) break;
		foreach (string change in play.changes())
			System.Console.WriteLine(change);
	} while ((line = System.Console.ReadLine()) != null);
