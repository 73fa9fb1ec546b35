using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The host's part that Unity's editor would hold: the scenes in build order, each built in code
/// when it loads, with the objects and prefabs the scripts look up and instantiate by name.
/// Tiles are 16 units; tile (0, 0) is the spawn point at (8, 0).
/// </summary>
public static class Scenes
{
	public static readonly string[] names = {
		"Main", "tutorial", "level1", "level2", "level3", "level4", "level5",
		"level6", "level7", "level8", "level9", "level10", "itemlevel"
	};
	// PlayerPrefs "leveltype" 1 to 4, as the hag chooses.
	public static readonly string[] enemyTypes = { "skeleton", "frog", "jelly", "wrath" };

	static Dictionary<string, GameObject> prefabs;

	public static void Install ()
	{
		SceneManager.sceneNames = names;
		SceneManager.sceneLoaded += (scene, mode) => Build (scene.name);
		SceneManager.LoadScene (names[0]);
	}

	public static Vector3 Tile (float column, float row) => new Vector3 (8 + column * 16, row * 16, 0);

	public static void Build (string scene)
	{
		prefabs = new Dictionary<string, GameObject> ();
		new GameObject ("Globals", typeof (Globals));
		if (scene == "Main") {
			// Before Main, so that Main's Update sees the win flag the dying hag sets in its Update.
			Hag (Tile (1, 0));
		}
		new GameObject ("Main", typeof (Main));
		var pause = Pause ();
		Spawns ();
		Canvas (pause);
		foreach (var sound in new[] { "buttonsound", "invpotionsound", "newcoin (1)" }) {
			var source = new GameObject (sound, typeof (AudioSource)).GetComponent<AudioSource> ();
			source.playOnAwake = false;
			source.clip = Clip (sound, 0.5f);
		}
		Door (Tile (-1, 0));
		if (scene == "itemlevel") {
			Solid ("pedistal(Clone)", Tile (1, 0), typeof (SpriteRenderer));
		} else if (scene != "Main") {
			var type = enemyTypes[Math.Clamp (PlayerPrefs.GetInt ("leveltype"), 1, 4) - 1];
			Solid ("wall", Tile (0, 2)).tag = "Solid";
			Treasure (Tile (0, -1));
			Enemy (type + "(Clone)", Tile (1, 0), 3, 2, Prefab ("goldpile", typeof (SpriteRenderer), typeof (GoldPile)));
			Enemy (type + "(Clone)", Tile (3, 0), 3, 2, Prefab ("goldpile", typeof (SpriteRenderer), typeof (GoldPile)));
			var coin = Prefab ("bosscoin", typeof (SpriteRenderer), typeof (Bosscointdrop));
			Box (coin);
			Enemy (type + "_boss(Clone)", Tile (1, 1), 6, 0, coin);
		}
	}

	static GameObject Prefab (string name, params Type[] components)
	{
		if (!prefabs.TryGetValue (name, out var prefab)) {
			prefabs[name] = prefab = new GameObject (name, components).AsPrefab ();
		}
		return prefab;
	}

	static GameObject Child (GameObject parent, string name, params Type[] components)
	{
		var child = new GameObject (name, components);
		child.transform.SetParent (parent.transform, false);
		return child;
	}

	static BoxCollider2D Box (GameObject target)
	{
		var box = target.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (16, 16);
		return box;
	}

	static GameObject Solid (string name, Vector3 position, params Type[] components)
	{
		var solid = new GameObject (name, components);
		solid.transform.position = position;
		Box (solid);
		return solid;
	}

	static AudioClip Clip (string name, float seconds) => AudioClip.Create (name, (int)(seconds * 44100), 1, 44100, false);

	static GameObject Song (string name, float seconds)
	{
		var song = Prefab (name, typeof (AudioSource));
		song.GetComponent<AudioSource> ().clip = Clip (name, seconds);
		return song;
	}

	static PauseScript Pause ()
	{
		var pause = new GameObject ("Pause", typeof (PauseScript), typeof (PotionThrowScript));
		var script = pause.GetComponent<PauseScript> ();
		script.soundeffects = script.music = new AudioMixer { name = "Mixer" };
		script.emptypotion = Clip ("emptypotion", 0.3f);
		var potion = Prefab ("poisonpotion", typeof (SpriteRenderer));
		potion.tag = "Projectile";
		Box (potion);
		pause.GetComponent<PotionThrowScript> ().potion = potion;
		return script;
	}

	static void Spawns ()
	{
		var spawns = new GameObject ("Spawns", typeof (SpawnPlayer)).GetComponent<SpawnPlayer> ();
		spawns.transform.position = Tile (0, 0);
		spawns.player = Player ();
		spawns.maincamera = Prefab ("Main Camera", typeof (Camera), typeof (ScreenOverlay));
		Child (spawns.maincamera, "Lights", typeof (SpriteRenderer));
		spawns.levelsong = Song ("level1songsource", 120);
		spawns.hagbossmusicintro = Song ("hagbossintro", 120);
		spawns.win = Clip ("win", 60);
		spawns.itemlevelclip = Clip ("itemlevelsong", 120);
	}

	static GameObject Player ()
	{
		var player = Prefab ("player", typeof (SpriteRenderer), typeof (Animator), typeof (Controls), typeof (CameraShake));
		player.tag = "Player";
		Box (player);
		var controls = player.GetComponent<Controls> ();
		controls.Shadow = Child (player, "shadow", typeof (SpriteRenderer));
		controls.Dagger = Child (player, "dagger", typeof (SpriteRenderer));
		controls.heartitem = Child (player, "heart", typeof (SpriteRenderer));
		controls.Slash = Prefab ("slash", typeof (SpriteRenderer));
		controls.evilspirit = Prefab ("evilspirititem", typeof (SpriteRenderer));
		controls.blackhand = Prefab ("blackhand", typeof (SpriteRenderer));
		controls.gameovercoin = Prefab ("gameovercoin", typeof (SpriteRenderer)).transform;
		controls.coin = Prefab ("coin", typeof (SpriteRenderer)).transform;
		controls.potion = Prefab ("potion", typeof (SpriteRenderer)).transform;
		controls.Crit = Prefab ("crit", typeof (SpriteRenderer)).transform;
		controls.slashed = Prefab ("slashed", typeof (SpriteRenderer)).transform;
		controls.dodge = Prefab ("dodge", typeof (SpriteRenderer)).transform;
		controls.blood = Prefab ("blood", typeof (SpriteRenderer)).transform;
		controls.popuptext = Prefab ("popuptext", typeof (TextMesh)).transform;
		controls.popuptextoutline = Prefab ("popuptextoutline", typeof (TextMesh)).transform;
		controls.invispotion = Prefab ("invispotion", typeof (SpriteRenderer)).transform;
		controls.lightning = Prefab ("lightning", typeof (SpriteRenderer));
		controls.beam = Prefab ("beam", typeof (SpriteRenderer));
		controls.landing = Prefab ("landing", typeof (SpriteRenderer));
		controls.gameovereffect = Prefab ("GameOver 2", typeof (RectTransform), typeof (Image));
		controls.redflash = new Material ("redflash");
		controls.greenflash = new Material ("greenflash");
		var deathsound = Prefab ("deathsound", typeof (AudioSource));
		deathsound.GetComponent<AudioSource> ().clip = Clip ("deathsound", 1);
		controls.deathsound = deathsound.GetComponent<AudioSource> ();
		return player;
	}

	static Enemy_v2 Enemy (string name, Vector3 position, float health, float enemytype, GameObject coin)
	{
		var enemy = new GameObject (name, typeof (SpriteRenderer), typeof (Animator), typeof (Enemy_v2));
		enemy.transform.position = position;
		enemy.tag = "Enemy";
		Box (enemy);
		var script = enemy.GetComponent<Enemy_v2> ();
		script.maxHealth = script.health = health;
		script.enemytype = enemytype;
		script.healthBar = Child (enemy, "healthbar", typeof (SpriteRenderer));
		script.healthBarBG = Child (enemy, "healthbarbg", typeof (SpriteRenderer));
		script.Shadow = Child (enemy, "shadow", typeof (SpriteRenderer));
		script.Slash = Prefab ("enemyslash", typeof (SpriteRenderer));
		script.coindrop = coin;
		script.blood = Prefab ("enemyblood", typeof (SpriteRenderer));
		script.gib = Prefab ("gib", typeof (SpriteRenderer));
		script.Greenflash = new Material ("greenflash");
		script.normalmat = new Material ("normal");
		script.Goldflash = new Material ("goldflash");
		script.Redflash = new Material ("redflash");
		script.youwin = Prefab ("youwin", typeof (RectTransform), typeof (Image));
		var sound = Prefab ("enemydeathsound", typeof (AudioSource));
		sound.GetComponent<AudioSource> ().clip = Clip ("enemydeathsound", 1);
		script.enemydeathsound = sound.GetComponent<AudioSource> ();
		return script;
	}

	static void Hag (Vector3 position)
	{
		// Enemy_v2 comes before Hag, so that it is still disabled when the contact that enables it is sent.
		var hag = Enemy ("Hag(Clone)", position, 10, 0, Prefab ("goldpile", typeof (SpriteRenderer), typeof (GoldPile))).gameObject;
		hag.tag = "Untagged";
		hag.GetComponent<Enemy_v2> ().enabled = false;
		hag.AddComponent<Hag> ();
		hag.AddComponent<CameraShake> ();
		hag.GetComponent<Hag> ().lightning = Prefab ("lightning", typeof (SpriteRenderer));
		hag.GetComponent<Hag> ().beam = Prefab ("beam", typeof (SpriteRenderer));
	}

	static void Door (Vector3 position)
	{
		var door = Solid ("door", position, typeof (SpriteRenderer), typeof (DoorScript), typeof (CameraShake));
		door.GetComponent<DoorScript> ().lightning = Prefab ("lightning", typeof (SpriteRenderer));
		door.GetComponent<DoorScript> ().beam = Prefab ("beam", typeof (SpriteRenderer));
	}

	static void Treasure (Vector3 position)
	{
		var treasure = Solid ("treasure", position, typeof (SpriteRenderer), typeof (PickupTreasure), typeof (CameraShake));
		treasure.GetComponent<PickupTreasure> ().lightning = Prefab ("lightning", typeof (SpriteRenderer));
		treasure.GetComponent<PickupTreasure> ().beam = Prefab ("beam", typeof (SpriteRenderer));
		Child (treasure, "Treasure(Clone)", typeof (SpriteRenderer));
		Child (treasure, "prize", typeof (SpriteRenderer));
	}

	static GameObject Ui (GameObject parent, string name, Type graphic, float scale = 1)
	{
		var ui = new GameObject (name, typeof (RectTransform), graphic);
		ui.transform.SetParent (parent == null ? null : parent.transform, false);
		ui.transform.localScale = new Vector3 (scale, scale, scale == 0 ? 0 : 1);
		return ui;
	}

	static void Canvas (PauseScript pause)
	{
		var canvas = Ui (null, "GuiCanvas", typeof (Image));
		foreach (var text in new[] { "GoldText", "GoldTextHag", "Stat1", "Stat2", "stat3", "poison", "invisamount", "Levelsexp" }) {
			Ui (canvas, text, typeof (Text));
		}
		Ui (Ui (canvas, "hagtextbox", typeof (Image)), "hagtext", typeof (Text));
		var talentsPanel = Ui (canvas, "Talentsandbackgroundexit", typeof (Image));
		var talents = Ui (talentsPanel, "Talents", typeof (Image));
		for (int i = 0; i <= 8; i++) {
			// Locked talents are grey; Main turns them white.
			Ui (talents, i == 0 ? "grid" : "grid (" + i + ")", typeof (Image)).GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f);
			Ui (talents, i == 0 ? "Textt" : "Text (" + i + ")", typeof (Text), 0);
		}
		var options = Ui (canvas, "optionsandbackgroundexit", typeof (Image));
		Toggle (options, "Soundeffect_mute", pause.soundeffectmute);
		Toggle (options, "Music_mute", pause.musicmute);
		Toggle (options, "Lighting_option", pause.lightingdisable);
		var equips = Ui (canvas, "Equips", typeof (Image), 0);
		foreach (var item in new[] { "dagger", "cloak", "hand", "heart", "spirit" }) {
			Ui (equips, item + "ui", typeof (Image)).GetComponent<Image> ().color = new Color (0, 0, 0);
			Ui (equips, item + "descript", typeof (Text), 0);
		}
		Ui (canvas, "PauseButton", typeof (Image), 2);
		Ui (canvas, "Potion", typeof (Image), 4);
		Ui (canvas, "Invispotion", typeof (Image), 4);
		Ui (canvas, "xpBar", typeof (Image));
		foreach (var life in new[] { "Life", "Life (1)", "Life (2)", "Life (3)", "life_bg (1)", "GameOver", "YouWin" }) {
			Ui (canvas, life, typeof (Image));
		}
	}

	static void Toggle (GameObject parent, string name, Action onValueChanged)
	{
		Ui (parent, name, typeof (Toggle)).GetComponent<Toggle> ().onValueChanged.AddListener (on => onValueChanged ());
	}
}
