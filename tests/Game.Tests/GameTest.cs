using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty world and empty PlayerPrefs, builds the scenes with the example's
/// own scene code, and fails a test whose frames print an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut (output);
		Host.Reset ();
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (7);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		Assert.DoesNotContain ("Exception", output.ToString ());
	}

	protected string Output => output.ToString ();

	// Loads the scene with the save given as key, value pairs, and runs its first second.
	protected static void Start (string scene = "Main", params object[] save)
	{
		for (int i = 0; i < save.Length; i += 2) {
			if (save[i + 1] is float f) {
				PlayerPrefs.SetFloat ((string)save[i], f);
			} else {
				PlayerPrefs.SetInt ((string)save[i], (int)save[i + 1]);
			}
		}
		Scenes.Install ();
		SceneManager.LoadScene (scene);
		Host.Run (1);
	}

	protected static void Run (string command) => Commands.Run (command);
	protected static void Wait (float seconds) => Host.Run (seconds);
	protected static string Scene => SceneManager.GetActiveScene ().name;
	protected static GameObject Find (string name) => GameObject.Find (name);
	protected static Controls Player => Find ("player(Clone)").GetComponent<Controls> ();
	protected static Globals Globals => Find ("Globals").GetComponent<Globals> ();
	protected static string Hud (string name) => Regex.Replace (Find (name).GetComponent<Text> ().text, "<[^>]*>", "");
	protected static float Scale (string name) => Find (name).transform.localScale.x;
	protected static int Count (string name) => UnityEngine.Object.FindObjectsOfType<UnityEngine.Transform> ().Count (t => t.name == name);
	protected static string[] Popups => UnityEngine.Object.FindObjectsOfType<TextMesh> ().Where (t => t.name == "popuptext(Clone)").Select (t => t.text).ToArray ();

	protected static Enemy_v2 EnemyAt (float column, float row)
		=> UnityEngine.Object.FindObjectsOfType<Enemy_v2> ().Single (e => e.transform.position == Scenes.Tile (column, row));

	// Enemies keep still on their turns, so that only the player acts.
	protected static void Freeze ()
	{
		foreach (var enemy in UnityEngine.Object.FindObjectsOfType<Enemy_v2> ()) {
			enemy.enemytype = 1000;
		}
	}

	// Hands the enemies a turn in which the one given moves.
	protected static void EnemyTurn (Enemy_v2 enemy)
	{
		enemy.turn = enemy.enemytype + 1;
		Globals.enemyTurn = true;
		Wait (1);
	}

	// Seeds Random with the first seed whose rolls pass the check.
	protected static void Seed (Func<System.Random, bool> rolls)
	{
		int seed = 0;
		while (!rolls (new System.Random (seed))) {
			seed++;
		}
		UnityEngine.Random.InitState (seed);
	}

	// Of the next two rolls of 0 to 99, the second is the one given: the first is the steal check
	// of a bump, the second the loot roll.
	protected static void SecondRoll (int roll) => Seed (g => g.Next (0, 100) >= 0 && g.Next (0, 100) == roll);
}
