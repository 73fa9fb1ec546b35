using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: hosts the game as Unity would, one typed command a line, and prints what the screen
/// shows after each. PlayerPrefs are kept in the file named by the first argument.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.Open (args.Length > 0 ? args[0] : "player.prefs");
		Commands.Start ();
		Console.WriteLine (Commands.Describe ());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			Commands.Run (line);
			Console.WriteLine (Commands.Describe ());
		}
		PlayerPrefs.Save ();
	}
}

public static class Commands
{
	static readonly HashSet<GameObject> seenPopups = new HashSet<GameObject> ();

	// Loads "Main" and runs its first second.
	public static void Start ()
	{
		Scenes.Install ();
		Host.Run (1);
	}

	// A key or button command, then the rest of one second of frames.
	public static void Run (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		var button = typeof (PauseScript).GetMethod (words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (words[0] == "wait") {
			Host.Run (float.Parse (words[1], CultureInfo.InvariantCulture));
			return;
		} else if (new[] { "up", "down", "left", "right" }.Contains (words[0])) {
			Input.held.Add (words[0]);
		} else if (new[] { "f", "g", "v", "b", "h" }.Contains (words[0])) {
			Input.pressed.Add (words[0]);
		} else if (words[0] == "tap" && words.Length == 3) {
			Input.mousePosition = new Vector3 (float.Parse (words[1], CultureInfo.InvariantCulture), float.Parse (words[2], CultureInfo.InvariantCulture), 0);
			Input.mouseHeld = true;
		} else if (words[0] == "toggle" && GameObject.Find (line.Substring (7).Trim ()) is GameObject toggle) {
			toggle.GetComponent<Toggle> ().isOn = !toggle.GetComponent<Toggle> ().isOn;
		} else if (button != null && button.GetParameters ().Length == 0) {
			// As the scene's event triggers: pointer down, click, pointer up.
			var pause = GameObject.Find ("Pause").GetComponent<PauseScript> ();
			pause.move ();
			try {
				button.Invoke (pause, null);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
			pause.nomove ();
		} else {
			Console.WriteLine ("unknown command: " + line);
			return;
		}
		Host.Frame ();
		Input.held.Clear ();
		Input.pressed.Clear ();
		Input.mouseHeld = false;
		Host.Run (1 - Host.frameTime);
	}

	// The scene, a map of the tiles, the health of the player and the enemies, the HUD and the new popups.
	public static string Describe ()
	{
		var text = new StringBuilder ("scene: " + SceneManager.GetActiveScene ().name + "\n");
		var tiles = new Dictionary<(int, int), char> ();
		foreach (var box in UnityEngine.Object.FindObjectsOfType<BoxCollider2D> ()) {
			var p = box.transform.position;
			var key = ((int)Math.Round ((p.x - 8) / 16), (int)Math.Round (p.y / 16));
			char mark = Mark (box.gameObject);
			if (mark != ' ' && (!tiles.ContainsKey (key) || mark == 'P')) {
				tiles[key] = mark;
			}
		}
		if (tiles.Count > 0) {
			for (int row = tiles.Keys.Max (k => k.Item2); row >= tiles.Keys.Min (k => k.Item2); row--) {
				for (int column = tiles.Keys.Min (k => k.Item1); column <= tiles.Keys.Max (k => k.Item1); column++) {
					text.Append (' ').Append (tiles.TryGetValue ((column, row), out var mark) ? mark : '.');
				}
				text.Append ('\n');
			}
		}
		var player = GameObject.Find ("player(Clone)");
		if (player != null) {
			var controls = player.GetComponent<Controls> ();
			text.Append ("player: health " + controls.health + (controls.stealthed ? ", hidden" : "") + "\n");
		}
		var enemies = UnityEngine.Object.FindObjectsOfType<Enemy_v2> ().Where (e => e.enabled).Select (e => e.name + " " + e.health + "/" + e.maxHealth
			+ (e.poisoncounter > 0 ? " poisoned" : "") + (e.stun ? " stunned" : ""));
		if (enemies.Any ()) {
			text.Append ("enemies: " + string.Join (", ", enemies) + "\n");
		}
		var hud = new[] { "GoldText", "GoldTextHag", "Levelsexp", "poison", "invisamount", "Stat1", "Stat2", "stat3", "hagtext" }
			.Select (GameObject.Find).Where (g => g != null)
			.Select (g => g.name + " " + Regex.Replace (g.GetComponent<Text> ().text, "<[^>]*>", ""));
		text.Append ("hud: " + string.Join (" | ", hud) + "\n");
		var panels = new[] { "Talentsandbackgroundexit", "optionsandbackgroundexit", "Equips", "GameOver", "daggerdescript", "cloakdescript",
			"handdescript", "heartdescript", "spiritdescript", "Textt" }.Concat (Enumerable.Range (1, 8).Select (i => "Text (" + i + ")"))
			.Where (name => GameObject.Find (name) is GameObject g && g.transform.localScale.x != 0);
		text.Append ("open: " + string.Join (", ", panels) + (Time.timeScale == 0 ? " (paused)" : "") + "\n");
		var popups = UnityEngine.Object.FindObjectsOfType<TextMesh> ().Where (t => t.name == "popuptext(Clone)" && seenPopups.Add (t.gameObject)).Select (t => t.text);
		text.Append ("popups: " + string.Join (", ", popups));
		return text.ToString ();
	}

	static char Mark (GameObject g)
	{
		if (g.tag == "Player") return 'P';
		if (g.GetComponent<Hag> () != null || g.name == "Hag(Clone)") return 'H';
		if (g.GetComponent<Enemy_v2> () != null) return g.name.Contains ("_boss") ? 'B' : 'E';
		if (g.tag == "Solid") return 'W';
		if (g.GetComponent<DoorScript> () != null) return 'D';
		if (g.GetComponent<PickupTreasure> () != null) return 'T';
		if (g.GetComponent<Bosscointdrop> () != null) return '$';
		if (g.tag == "Projectile") return '*';
		return g.name == "pedistal(Clone)" ? 'I' : ' ';
	}
}
