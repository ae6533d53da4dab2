/*
 * Drives the game from a console in place of Unity's player loop. Main registers the scenes that
 * Scenes builds, loads scene 0, and runs 5.5 s of frames for the splash. It then reads one command
 * a line until input ends or "quit" is typed. Press first asks ButtonOf whether the command's
 * button must be on screen. It then calls the method that button would call and runs frames so
 * Updates and timers act on it. Show reads the UI texts back, and all state lives in the game's
 * singletons and the static handles of Scenes.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads the splash, runs the frame loop, turns each typed command into the touch or button
/// press a player makes, runs the frames after it and prints what the screen shows.
/// </summary>
public static class Program {
	/// <summary>
	/// The time step given to every Host.Run call, 30 frames a second, so one second of running is
	/// split into steps of 1/30 s.
	/// </summary>
	const float Frame = 1f / 30;

	public static void Main() {
		Scenes.Register();
		Host.LoadScene(0);
		Console.WriteLine("Splash screen");
		Host.Run(5.5f, Frame);
		Console.WriteLine("Main scene loaded. Commands: tap [n], wait <s>, upgrade, upgrade10, upgrade100, boss, prestige, accept, decline, autotap, deathstrike,");
		Console.WriteLine("goldmountain, moneyshot, skins, tab <n>, skin <id> <type>, buy, cancel, stats, sfx <level>, music <level>, click, fblogin, share,");
		Console.WriteLine("fbinfo, leaderboard, achievements, ad, rate, cheat, close, pause, quit");
		Show();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Empty entries are dropped, so "tap   3" still gives two words, and a line of only
			// spaces gives none and is skipped.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			// "quit" is checked before the echo, so it ends the loop without printing anything.
			if (words[0] == "quit") {
				break;
			}
			Console.WriteLine("> " + line.Trim());
			// A number that does not parse throws FormatException, which prints the usage text and
			// skips Show. Any other exception is not caught here.
			try {
				// Press returns false only for a word it has no case for. Refused or failed
				// lookups still return true, so they still reach Show.
				if (!Press(words)) {
					Console.WriteLine("Unknown command: " + words[0]);
					continue;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("Usage: " + words[0] + " needs a number");
				continue;
			}
			Show();
		}
	}

	/// <summary>
	/// Returns the word at index as a float, or otherwise when the command has fewer words. The
	/// invariant culture makes "0.5" parse the same on every machine. For example, "wait 2.5" gives
	/// 2.5, and a bare "wait" gives the default of 1.
	/// </summary>
	static float Number(string[] words, int index, float otherwise) {
		return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : otherwise;
	}

	/// <summary>Presses what the command names, as the scene's button would, then runs the frames after it.</summary>
	public static bool Press(string[] words) {
		GameManager game = GameManager.instance;
		// ButtonOf returns null for commands with no gate. A gated command whose panel is inactive
		// anywhere up its hierarchy is refused here before any frame runs.
		GameObject button = ButtonOf(words[0]);
		if (button != null && !button.activeInHierarchy) {
			Console.WriteLine("That button is not on the screen now");
			return true;
		}
		switch (words[0]) {
		case "tap":
			// The count is truncated, so "tap 2.7" gives two taps, and "tap 0" or a negative count
			// gives none but still runs the second of frames below.
			for (int i = 0; i < (int)Number(words, 1, 1); i++) {
				// Each tap is one touch in the Began phase at the screen's centre, followed by 0.1
				// s of frames. "tap 3" therefore takes 0.3 s, plus the closing second.
				Host.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(Screen.width / 2f, Screen.height / 2f) });
				Host.Run(0.1f, Frame);
			}
			break;
		// Returns early, so only the asked span runs and not the extra second at the end.
		case "wait": Host.Run(Number(words, 1, 1), Frame); return true;
		case "upgrade": game.IncreaseDamage(true); break;
		case "upgrade10": game.Increase10(); break;
		case "upgrade100": game.Increase100(); break;
		case "boss": game.ActivateBoss(); break;
		case "prestige": game.openPrestigePrompt(); break;
		case "accept": game.acceptPrestige(true); break;
		case "decline": game.acceptPrestige(false); break;
		case "autotap": game.StartAutoTap(10); break;
		case "deathstrike": game.StartDeathStrike(); break;
		case "goldmountain": game.GoldMountain(); break;
		case "moneyshot": SkillsManager.instance.BuyMoneyShot(); break;
		case "skins": Scenes.skinWindow.toggleCharacterSelectionWindow(); break;
		case "tab":
			// A missing index defaults to tab 0. The range check uses the length of
			// Scenes.skinTabs, which holds one tab for each of the four skin types.
			int tab = (int)Number(words, 1, 0);
			if (tab < 0 || tab >= Scenes.skinTabs.Length) {
				Console.WriteLine("No such tab");
				return true;
			}
			Scenes.skinTabs[tab].selectButton();
			break;
		case "skin":
			// Both id and type default to 0 when missing. For example, "skin 3 2" finds the button
			// with id 3 and type 2.
			SkinButton piece = Scenes.skinButtons.Find(b => b.id == (int)Number(words, 1, 0) && b.type == (int)Number(words, 2, 0));
			if (piece == null) {
				Console.WriteLine("No such skin");
				return true;
			}
			piece.selectSkin();
			break;
		case "buy": Scenes.skinWindow.buySkin(); break;
		case "cancel": Scenes.skinWindow.cancelBuy(); break;
		case "stats": Scenes.statsPanel.SetActive(!Scenes.statsPanel.activeSelf); break;
		case "sfx": Scenes.sound.setSfxLvl(Number(words, 1, 0)); break;
		case "music": Scenes.sound.setMusicLvl(Number(words, 1, 0)); break;
		case "click":
			Scenes.buttonSound.playSound();
			Scenes.analytics.logButtonPress("Click");
			break;
		case "fblogin": FacebookPanelController.instance.login(); break;
		case "share": game.ShareOnFB(); break;
		case "fbinfo":
			// The info is only read back after login. The call runs one second of frames and then
			// prints the values saved under FB_GENDER and FB_MIN_AGE, returning before the extra
			// second.
			if (!FB.IsLoggedIn) {
				Console.WriteLine("Log in to Facebook first (fblogin)");
				return true;
			}
			FacebookManager.instance.UpdateLocalUserInfo();
			Host.Run(1, Frame);
			Console.WriteLine("Facebook gender: " + JuicePrefs.GetString("FB_GENDER", "?") + ", minimum age: " + JuicePrefs.GetInt("FB_MIN_AGE", 0));
			return true;
		case "leaderboard": game.openLeaderBoard(); break;
		case "achievements": game.openAchievements(); break;
		case "ad": game.showad(); break;
		case "rate": game.openRating(); break;
		case "cheat": game.addCheatMoney(); break;
		case "close": game.buyBeansPrompt.SetActive(false); break;
		case "pause":
			// Pauses and resumes within one call, then prints the time-played statistic saved
			// under Stat_Value_time with one decimal.
			Host.Pause(true);
			Host.Pause(false);
			Console.WriteLine("Paused and resumed; time played saved: " + JuicePrefs.GetDouble("Stat_Value_time", 0).ToString("F1", CultureInfo.InvariantCulture) + " s");
			break;
		default: return false;
		}
		// One second of frames after each press lets animations, timers and delayed calls act
		// before Show reads the screen.
		Host.Run(1, Frame);
		return true;
	}

	/// <summary>The panel or button a command needs on the screen, for those that are not always there.</summary>
	static GameObject ButtonOf(string command) {
		GameManager game = GameManager.instance;
		switch (command) {
		case "boss": return game.BossButton;
		case "prestige": return game.prestigeButton.gameObject;
		case "accept": case "decline": return game.prestigePrompt;
		case "tab": case "skin": return Scenes.skinWindow.characterSelectionWindow;
		case "buy": case "cancel": return Scenes.skinWindow.skinBuyingPrompt;
		case "fblogin": return FacebookPanelController.instance.loginButton;
		default: return null;
		}
	}

	/// <summary>Prints what the screen shows.</summary>
	public static void Show() {
		GameManager game = GameManager.instance;
		// Each field is the text currently shown in a UI element, not the underlying value, so it
		// reads as a player would see it.
		Console.WriteLine("Gold " + game.goldtext.text + " | " + game.tapdamagetext.text + " | " + game.charleveltext.text + " (next " + game.nextdamage.text
			+ " for " + game.nextdamageprice.text + ") | Stage " + game.MonsterLevel.text + " | Kills " + game.MonsterCounter.text
			+ " | Monster HP " + game.monsterhptext.text + " (" + MonstersController.instance.mType + ") | Beans " + Scenes.beans.text);
		if (game.BossButton.activeSelf) {
			Console.WriteLine("Boss button: " + game.BossButtonText.text.Replace("\n", " "));
		}
		if (game.BossTimer.activeSelf) {
			Console.WriteLine("Boss timer: " + game.monstertimetext.text + " s");
		}
		if (game.prestigeButton.gameObject.activeSelf) {
			Console.WriteLine("Prestige button shown");
		}
		if (game.prestigePrompt.activeSelf) {
			Console.WriteLine("Prestige prompt: helpers " + game.prestigeHelperLvlBonus.text + ", stage " + game.prestigeStageBonus.text + ", full team "
				+ game.prestigeFullTeamBonus.text + ", total " + game.prestigeTotalBonus.text + " flowers (accept / decline)");
		}
		if (game.buyBeansPrompt.activeSelf) {
			Console.WriteLine("Prompt: not enough magic beans - buy more?");
		}
		// The skins window is read only while a SkinController instance exists and the window is
		// active. Each listed button shows its id and type so they can be passed to "skin".
		if (SkinController.instance != null && Scenes.skinWindow.characterSelectionWindow.activeSelf) {
			Console.WriteLine("Skins window | worn bonuses: " + Scenes.skinWindow.bonusText.text);
			foreach (SkinButton button in Scenes.skinButtons) {
				if (button.gameObject.activeSelf) {
					Console.WriteLine("  " + button.itemName.text + " (" + button.id + " " + button.type + "): " + button.itemStats.text + ", " + button.itemPrice.text + " beans"
						+ (button.ownedSprite.activeSelf ? ", owned" : string.Empty) + (button.GetComponent<Image>().enabled ? ", worn" : string.Empty));
				}
			}
			if (Scenes.skinWindow.skinBuyingPrompt.activeSelf) {
				Console.WriteLine("Buy " + Scenes.skinWindow.itemName.text + " for " + Scenes.skinWindow.itemPrice.text + " beans? (buy / cancel)");
			}
		}
		if (Scenes.statsPanel.activeSelf) {
			// Each stats row is expected to have the name as child 0 and the value as child 1, the
			// order Scenes builds them in.
			for (int i = 0; i < Scenes.statsPanel.transform.childCount; i++) {
				Transform row = Scenes.statsPanel.transform.GetChild(i);
				Console.WriteLine("  " + row.GetChild(0).GetComponent<StatName>().uitext.text + " " + row.GetChild(1).GetComponent<StatValue>().uitext.text);
			}
		}
		if (NotificationController.instance.panel.activeSelf) {
			Console.WriteLine("Notification: " + NotificationController.instance.message.text);
		}
		if (FacebookPanelController.instance.personsPanel.activeSelf) {
			Console.WriteLine("Facebook friends board:");
			foreach (GameObject row in FacebookPanelController.instance.FriendsAdded) {
				FacebookPersonObject person = row.GetComponent<FacebookPersonObject>();
				Console.WriteLine("  #" + person.position.text + " " + person.personName.text + ": stage " + person.highScore.text + ", prestiges " + person.prestiges.text);
			}
		}
		string shown = string.Empty;
		// Joins the texts of the pooled damage texts that are active now. The line is printed only
		// when at least one is showing.
		foreach (DamageTextController text in DamageTextPanelController.instance.TextDamage) {
			if (text.gameObject.activeSelf) {
				shown += " " + text.DamageText.text.Trim();
			}
		}
		if (shown.Length > 0) {
			Console.WriteLine("Damage texts:" + shown);
		}
	}
}
