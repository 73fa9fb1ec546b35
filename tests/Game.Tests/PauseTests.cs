/*
 * Drives the pause and settings menus through the command runner. It checks time scale, panel
 * scales, mixer levels and saved flags. The Pause and settingsmenu commands each open a panel and
 * pause time on the first call, then close it and resume on the second. A scene reload checks that
 * a saved mute is restored from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PauseTests : GameTest
{
	/// <summary>
	/// Reads an exposed parameter of the pause menu's sound-effects mixer; -80 is muted and 0 is
	/// unmuted in these checks.
	/// </summary>
	static float Mixer (string name)
	{
		Find ("Pause").GetComponent<PauseScript> ().soundeffects.GetFloat (name, out var value);
		return value;
	}

	[Fact]
	public void The_pause_menu_pauses_and_resumes_and_its_settings_mute_the_sound_and_the_music ()
	{
		Start ("level1");
		// The first Pause opens the talents panel and shrinks the stats to 0.1.
		Run ("Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1f, Scale ("Talentsandbackgroundexit"));
		Assert.Equal (0.1f, Scale ("Stat1"));
		// Nothing moves while paused.
		Run ("right");
		Assert.Equal (Scenes.Tile (0, 0), Player.transform.position);
		Run ("Pause");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0f, Scale ("Talentsandbackgroundexit"));

		Run ("settingsmenu");
		Assert.Equal (1f, Scale ("optionsandbackgroundexit"));
		Assert.Equal (0, Time.timeScale);
		// Each toggle writes the mixer level and saves its flag, so toggling twice restores both.
		Run ("toggle Soundeffect_mute");
		Assert.Equal (-80f, Mixer ("SoundEffect"));
		Assert.Equal (1, PlayerPrefs.GetInt ("soundeffectmute"));
		Run ("toggle Music_mute");
		Assert.Equal (-80f, Mixer ("Music"));
		Assert.Equal (1, PlayerPrefs.GetInt ("musicmute"));
		Run ("toggle Music_mute");
		Assert.Equal (0f, Mixer ("Music"));
		Assert.Equal (0, PlayerPrefs.GetInt ("musicmute"));
		Run ("settingsmenu");
		Assert.Equal (0f, Scale ("optionsandbackgroundexit"));
		Assert.Equal (1, Time.timeScale);

		// The saved mute comes back on the next scene.
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Main");
		Wait (1);
		// The toggle shows off even though the restored mixer level stays muted.
		Assert.False (Find ("Soundeffect_mute").GetComponent<Toggle> ().isOn);
		Assert.Equal (-80f, Mixer ("SoundEffect"));
	}

	[Fact]
	public void The_menu_s_panels_open_and_close_and_lighting_and_exit_work ()
	{
		Start ("level1", "daggeritem", 1);
		// The first toggle turns off the camera overlay and the Lights object and saves 1; the
		// second toggle brings both back.
		Run ("toggle Lighting_option");
		Assert.False (Find ("Main Camera(Clone)").GetComponent<ScreenOverlay> ().enabled);
		Assert.Null (Find ("Lights"));
		Assert.Equal (1, PlayerPrefs.GetInt ("lightingeffect"));
		Run ("toggle Lighting_option");
		Assert.True (Find ("Main Camera(Clone)").GetComponent<ScreenOverlay> ().enabled);
		Assert.NotNull (Find ("Lights"));

		// With the dagger owned, its button toggles the description between 0.2 and 0.
		Run ("dagger");
		Assert.Equal (0.2f, Scale ("daggerdescript"));
		Assert.Equal ("Damage + 1", Find ("daggerdescript").GetComponent<Text> ().text);
		Run ("dagger");
		Assert.Equal (0f, Scale ("daggerdescript"));
		// Without the item its description stays shut.
		Run ("cloak");
		Assert.Equal (0f, Scale ("cloakdescript"));

		Run ("Pause");
		// Talent descriptions open only while the pause menu is up.
		Run ("talentsdescrip1");
		Assert.Equal (0.1f, Scale ("Textt"));
		Run ("talentsdescrip9");
		Assert.Equal (0.1f, Scale ("Text (8)"));
		// Switching to items hides both Talents and the stats.
		Run ("itemdecription");
		Assert.Equal (1f, Scale ("Equips"));
		Assert.Equal (0f, Scale ("Talents"));
		Assert.Equal (0f, Scale ("Stat1"));
		// Closing the pause menu also shuts its open descriptions.
		Run ("Pause");
		Assert.Equal (0f, Scale ("Textt"));
		Run ("itemdecription");
		Assert.Equal (0f, Scale ("Equips"));
		Assert.Equal (1, Time.timeScale);

		Run ("exitgame");
		Assert.True (Application.quitRequested);
	}
}
