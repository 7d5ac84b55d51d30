/*
 * Drives the menu through Play's frame runner. Each test loads a scene with Game.Load and feeds
 * input lines to play as frames. It then checks the screen text, the loaded level, the stored
 * PlayerPrefs and the player's weapons. Language, map and loadout pass between scenes through
 * PlayerPrefs keys, which the Play constructor clears before every test.
 */
using UnityEngine;
using Xunit;

// The menu's buttons and loading levels.
public class MenuTests : Play {
	[Fact]
	public void LabelsFollowTheStoredLanguage () {
		Game.Load (0);
		Assert.Contains ("text NewGame: New Game", play (""));
		// Storing "lang" as 1 before reloading shows that labels are read from prefs when the
		// scene loads, not only on a click.
		PlayerPrefs.SetInt ("lang", 1);
		Game.Load (0);
		Assert.Contains ("text NewGame: Новая игра", play (""));
		Assert.Equal ("Выход", Game.events.exitGame.text);
	}

	[Fact]
	public void ChangeLanguageFlipsLabelsAndStrings () {
		Game.Load (0);
		play ("", "click changeLanguage");
		Assert.Equal ("Продолжить", Game.events.continueGame.text);
		Assert.Equal ("Загрузка...", Strings.loading);
		play ("click changeLanguage");
		Assert.Equal ("Continue Game", Game.events.continueGame.text);
		Assert.Equal ("Loading...", Strings.loading);
	}

	[Fact]
	public void NewGameStartsWithTheStartingLoadout () {
		Game.Load (0);
		// The trailing empty frame lets map01 run once before the player is inspected.
		play ("", "click ResetSaveData", "click LoadMapById 1", "");
		Assert.Equal ("map01", Application.loadedLevelName);
		Assert.Equal ("Knife", player.currentWeapon.name);
		Assert.Equal (100, player.hp);
		Assert.Equal (12, player.weapons[0].clipSize);
		Assert.Equal (80, player.weapons[0].clips);
	}

	[Fact]
	public void LoadMapShowsLoadingThenTheLevel () {
		Game.Load (0);
		Assert.Contains ("label \"Loading...\"", play ("", "click LoadMap map02"));
		Assert.Equal ("map02", Application.loadedLevelName);
	}

	[Fact]
	public void LoadMapByIdFromTheMenuStoresTheMapAndLoads () {
		Game.Load (0);
		play ("", "click LoadMapById 2");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (2, PlayerPrefs.GetInt ("map", 0));
		// The "hp" key stays at its -1 default, so loading from the menu stores no loadout.
		Assert.Equal (-1, PlayerPrefs.GetInt ("hp", -1));
	}

	[Fact]
	public void LoadMapByIdFromALevelCarriesTheLoadout () {
		level ();
		// Fire spends one round of the 12-round clip, leaving 11, and damage 10 takes hp from 100
		// to 90; both values must survive the switch to map 2.
		play ("Fire", "damage 10", "", "", "Alpha1", "", "", "click LoadMapById 2", "");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal ("Knife", player.currentWeapon.name);
		Assert.Equal (90, player.hp);
		Assert.Equal (11, player.weapons[0].clipSize);
		Assert.Equal (36, player.weapons[0].clips);
	}

	[Fact]
	public void ContinueLoadsOnlyAStoredLevel () {
		Game.Load (0);
		// With no "map" key stored, ContinueGame must load nothing.
		Assert.DoesNotContain ("load level", play ("", "click ContinueGame"));
		PlayerPrefs.SetInt ("map", 2);
		play ("click ContinueGame");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void ReloadMapRestartsTheLevel () {
		level ();
		play ("Fire");
		Assert.Equal (11, player.currentWeapon.clipSize);
		// Reloading level 1 restores the full 12-round clip that Fire emptied by one.
		play ("click ReloadMap", "");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (12, player.currentWeapon.clipSize);
	}

	[Fact]
	public void ToggleWindowHidesAndShowsIt () {
		Game.Load (0);
		Assert.Contains ("hidden Window", play ("click toggleWindow Window"));
		Assert.Contains ("shown Window", play ("click toggleWindow Window"));
	}

	[Fact]
	public void QuitGameEndsThePlayer () {
		Game.Load (0);
		Assert.Contains ("quit", play ("click QuitGame"));
		Assert.True (Engine.quit);
	}
}
