/*
 * Plays the example game through its scenes as a player would, one xUnit test per job, each on the
 * fresh engine and empty save folder that GameTest gives it. A test usually calls StartGame, then
 * mixes typed commands (Do), taps, one-tap kills and Host.Run or Host.Step to let time pass. It
 * then asserts on the game's singletons, JuicePrefs saves, UI text and what the SDK classes
 * recorded. Restart resets the engine but reuses the save folder, so tests that call it check what
 * the game keeps.
 */
using System;
using System.IO;
using System.Linq;
using Analytics;
using GooglePlayGames;
using Heyzap;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job, through the example's scenes and commands.</summary>
public class JobTests : GameTest {
	[Fact]
	public void SplashStartsTheSdksAndLoadsTheMainSceneAfterFiveSeconds() {
		Host.LoadScene(0);
		// At 4.8 seconds the splash's five seconds are not yet up, so the SDKs are started but no
		// GameManager exists; the extra 0.3 seconds crosses the mark and the main scene comes up.
		Host.Run(4.8f);
		Assert.NotNull(HeyzapAds.publisherId);
		Assert.IsType<PandaAssets>(SoomlaStore.assets);
		Assert.True(FacebookManager.instance.isInit);
		Assert.Equal(1, FB.activations);
		Assert.True(GameManager.instance == null);
		Host.Run(0.3f);
		Assert.True(GameManager.instance != null);
		Assert.Equal(new[] { "Game Starts", "Install" }, Flurry.Instance.events);
		Assert.True(File.Exists(Path.Combine(dataPath, "Panda.file2")));
		// Restart resets the engine but keeps the save folder, so the second start sends Game
		// Starts again but not Install.
		Restart();
		Assert.Equal(new[] { "Game Starts" }, Flurry.Instance.events);
	}

	[Fact]
	public void TapDamagesTheMonsterShowsTheDamageAndCountsTheTap() {
		StartGame();
		// With the crit modifier at -2 no tap is critical, so a first-level tap takes exactly 1
		// from the monster's health.
		Crits(false);
		double health = Monster.GetMonsterHP();
		Tap();
		Assert.Equal(health - 1, Monster.GetMonsterHP());
		// Damage text lands in slot 1, not 0, because slot 0 is kept for fury damage, as the last
		// test shows.
		Assert.Contains("1", DamageTextPanelController.instance.TextDamage[1].DamageText.text);
		Assert.True(DamageTextPanelController.instance.TextDamage[1].gameObject.activeSelf);
		Assert.Equal(1, StatisticsController.instance.getStatValue("taps"));
		Assert.True(TutorialController.instance.tappedMonster);
		Assert.Equal(1, JuicePrefs.GetInt("TutorialclickedTapMonster"));
		Crits(true);
		health = Monster.GetMonsterHP();
		Tap();
		Assert.InRange(health - Monster.GetMonsterHP(), PandaMath.TapCritDamageMin, PandaMath.TapCritDamageMax);
		Assert.Contains("crit", Game.CamShaker.triggers);
	}

	[Fact]
	public void KillDropsCoinsIntoGoldAndSpawnsTheNextMonster() {
		StartGame();
		Monster.cageChance = 0;
		Kill();
		// Kill sets damage to 1e12 so one tap kills, then runs a second for the coins to land: a
		// first normal monster pays 3 gold.
		Assert.Equal(3, Gold);
		Assert.Equal(3, StatisticsController.instance.getStatValue("coins"));
		Assert.Equal("1/10", Game.MonsterCounter.text);
		Assert.Equal(Monster.currentMaxHealth, Monster.GetMonsterHP());
		// With cage chance 100, SetMonsterHP rolls the current monster again and it comes up a
		// cage, which then pays 18.
		Monster.cageChance = 100;
		Monster.SetMonsterHP();
		Assert.Equal(MonstersController.TypeOfMonster.Cage, Monster.mType);
		Kill();
		Assert.Equal(3 + 18, Gold);
		Assert.Equal(1, StatisticsController.instance.getStatValue("cages"));
	}

	[Fact]
	public void UpgradesSpendGoldRaiseDamageAndSurviveARestart() {
		StartGame();
		// With no gold the first upgrade does nothing; after 1e9 gold the next one costs 5 and
		// doubles damage from 1 to 2.
		Do("upgrade");
		Assert.Equal(1, Game.level);
		GoldSystemController.instance.AddGold(1e9);
		Do("upgrade");
		Assert.Equal(2, Game.level);
		Assert.Equal(2, Game.damage);
		Assert.Equal(1e9 - 5, Gold);
		Assert.False(Game.prestigeButton.gameObject.activeSelf);
		// upgrade10 and upgrade100 raise the level by 10 and 100; the prestige button is hidden at
		// level 2 and shown by level 12.
		Do("upgrade10");
		Assert.Equal(12, Game.level);
		Assert.True(Game.prestigeButton.gameObject.activeSelf);
		Do("upgrade100");
		Assert.Empty(Host.errors);
		Assert.Equal(112, Game.level);
		double damage = Game.damage;
		Restart();
		Assert.Equal(112, Game.level);
		Assert.Equal(damage, Game.damage);
		Assert.Equal("Lvl: 112", Game.charleveltext.text);
	}

	[Fact]
	public void BossComesAfterTheStageKillsAndAWinMovesOn() {
		StartGame();
		Monster.cageChance = 0;
		// Ten kills fill the stage counter of 10 and bring a MiniBoss with its timer.
		for (int i = 0; i < 10; i++) {
			Kill();
		}
		Assert.Equal(MonstersController.TypeOfMonster.MiniBoss, Monster.mType);
		Assert.True(Game.BossTimer.activeSelf);
		Assert.Equal("LEAVE\nBATTLE", Game.BossButtonText.text);
		// Waiting 31 seconds lets the boss timer run out: normal monsters return and the button
		// offers the fight again.
		Host.Run(31);
		Assert.Equal(MonstersController.TypeOfMonster.Normal, Monster.mType);
		Assert.Equal("FIGHT\nBOSS!", Game.BossButtonText.text);
		Do("boss");
		Do("boss");
		Assert.Equal(MonstersController.TypeOfMonster.Normal, Monster.mType);
		// Signing in to Play Games lets the level reached after the win be recorded as a best
		// score, checked as 6 below.
		PlayGamesPlatform.Instance.Authenticate(ok => { });
		// At monster level 5 the boss button brings a full Boss, and the world preview is kept to
		// show that the win changes the background.
		Monster.level = 5;
		Sprite world = BackgroundChanger.instance.getPreview();
		Do("boss");
		Assert.Equal(MonstersController.TypeOfMonster.Boss, Monster.mType);
		Assert.False(FB.IsLoggedIn);
		double gold = Gold;
		Kill();
		Host.Run(2);
		Assert.Equal(6, Monster.level);
		// Logged out, the board's answer fails on a later frame; the boss still pays 5 x 15 x 2 / 1.05, in coins of 100 and 42.
		Assert.Equal(142, Gold - gold);
		Assert.Equal("0/10", Game.MonsterCounter.text);
		Assert.NotEqual(world, BackgroundChanger.instance.getPreview());
		Assert.Equal(6, PlayGamesPlatform.Instance.bestScores["YOUR_LEADERBOARD_ID_TOP_DEFENDERS"]);
	}

	[Fact]
	public void PrestigeResetsTheRunForFlowersAndDecliningChangesNothing() {
		StartGame();
		GoldSystemController.instance.AddGold(1e9);
		Do("upgrade10");
		// Level 11 and monster level 80 make the prestige prompt offer 2 flowers.
		Monster.level = 80;
		Do("prestige");
		Assert.Equal("2", Game.prestigeStageBonus.text);
		Assert.Equal("2", Game.prestigeTotalBonus.text);
		// Declining only closes the prompt; accepting resets level, damage, gold and monster
		// level, pays the 2 flowers and counts one prestige.
		Do("decline");
		Assert.Equal(11, Game.level);
		Assert.False(Game.prestigePrompt.activeSelf);
		Do("prestige");
		Do("accept");
		Assert.Equal(1, Game.level);
		Assert.Equal(1, Game.damage);
		Assert.Equal(0, Gold);
		Assert.Equal(1, Monster.level);
		Assert.Equal(2, MagicFlowerSystemController.instance.GetFlowers());
		Assert.Equal(1, JuicePrefs.GetInt("prestiges"));
		Assert.False(Game.prestigeButton.gameObject.activeSelf);
	}

	[Fact]
	public void BeanSkillsSpendBeansAndDoTheirWork() {
		StartGame();
		Monster.cageChance = 0;
		// Of these 300 beans, gold mountain and two deathstrikes leave 100, and autotap spends the
		// last 100.
		MagicBeanSystemController.instance.AddBeans(300);
		double gold = Gold;
		Do("goldmountain");
		Assert.Equal(gold + 300, Gold);
		double killed = StatisticsController.instance.getStatValue("monsters");
		Do("deathstrike");
		Assert.Equal(killed + 1, StatisticsController.instance.getStatValue("monsters"));
		Game.damage = 1e12;
		Tap();
		Do("deathstrike");
		Assert.Equal(killed + 2, StatisticsController.instance.getStatValue("monsters"));
		Assert.Equal(100, MagicBeanSystemController.instance.GetTotalBeans());
		Do("autotap");
		Host.Run(2);
		Assert.True(StatisticsController.instance.getStatValue("taps") >= 20);
		Assert.Equal(0, MagicBeanSystemController.instance.GetTotalBeans());
		Assert.False(Game.buyBeansPrompt.activeSelf);
		// With no beans left, deathstrike opens the prompt to buy beans instead.
		Do("deathstrike");
		Assert.True(Game.buyBeansPrompt.activeSelf);
	}

	[Fact]
	public void MoneyShotMakesTapsPayGold() {
		StartGame();
		Crits(false);
		GoldSystemController.instance.AddGold(100);
		// Money shot costs half of the 100 gold; while it runs a tap pays 1 gold, and after 30
		// more seconds it has ended and its price reads 100.
		Do("moneyshot");
		Assert.Equal(50, Gold);
		Tap();
		Host.Run(1);
		Assert.Equal(51, Gold);
		Host.Run(30);
		Assert.False(SkillsManager.instance.MoneyShotActive);
		Assert.Equal(100, SkillsManager.instance.GetMoneyShotPrice());
	}

	[Fact]
	public void SkinsPreviewBuyCancelAndApplyTheirBonuses() {
		StartGame();
		Do("skins");
		// Choosing head 2 of type 0 previews it on the window's figure (renderer of component 3)
		// and opens the buy prompt; cancel puts head 0 back and leaves the saved choice at 0.
		Do("skin 2 0");
		Assert.True(Scenes.skinWindow.skinBuyingPrompt.activeSelf);
		Assert.Same(Scenes.skinWindow.cabezas[2], Scenes.skinWindow.components[3].GetComponent<SpriteRenderer>().sprite);
		Do("cancel");
		Assert.Same(Scenes.skinWindow.cabezas[0], Scenes.skinWindow.components[3].GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(0, JuicePrefs.GetInt("HeadSkinSelected"));
		MagicBeanSystemController.instance.AddBeans(300);
		Do("tab 3");
		Assert.False(Scenes.skinButtons[0].gameObject.activeSelf);
		Assert.True(Scenes.skinButtons.Last().gameObject.activeSelf);
		// Buying skin 1 of type 3 costs 250 of the 300 beans and marks skin 1 bought in all four
		// types 0 to 3, and its bonuses show in the window.
		Do("skin 1 3");
		Do("buy");
		Assert.Equal(50, MagicBeanSystemController.instance.GetTotalBeans());
		for (int type = 0; type <= 3; type++) {
			Assert.Equal(1, JuicePrefs.GetInt("Skin1." + type + "Bought"));
		}
		Assert.True(Scenes.skinButtons.Single(b => b.id == 1 && b.type == 3).ownedSprite.activeSelf);
		Assert.True(SkinBonusController.instance.goldMountain);
		Assert.Equal(20, SkinBonusController.instance.DpsModifier);
		Assert.Equal("+20% DPS | +30% helpers DPS | +3 s boss time | Gold Mountain x3", Scenes.skinWindow.bonusText.text);
		Do("skins");
		Assert.Same(SkinController.playerInstance.armas[1], SkinController.playerInstance.components[6].GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void StatisticsShowNamesAndValuesAndTimeAddsOnPause() {
		StartGame();
		Tap();
		Do("stats");
		// In the stats panel row 1 is taps and row 0 is time, each with its name at child 0 and
		// its value at child 1.
		Transform taps = Scenes.statsPanel.transform.GetChild(1);
		Assert.Equal("Taps:", taps.GetChild(0).GetComponent<StatName>().uitext.text);
		Assert.Equal("1", taps.GetChild(1).GetComponent<StatValue>().uitext.text);
		// Pausing writes the play time so far to the saved time stat, both at once and after two
		// more seconds; Step(0) then redraws the time row without moving time.
		Host.Pause(true);
		Assert.Equal(Time.time, JuicePrefs.GetDouble("Stat_Value_time"), 3);
		Host.Run(2);
		Host.Pause(true);
		Assert.Equal(Time.time, JuicePrefs.GetDouble("Stat_Value_time"), 3);
		Host.Step(0);
		Assert.Equal("0 d 0 h 0 m " + Mathf.Floor(Time.time) + " s", Scenes.statsPanel.transform.GetChild(0).GetChild(1).GetComponent<StatValue>().uitext.text);
	}

	[Fact]
	public void SoundLevelsSetTheMixerAndComeBackOnTheNextStart() {
		StartGame();
		// Levels in decibels go to the mixer and are saved, and after a restart the new mixer
		// reads them back.
		Do("sfx -12");
		Do("music -30");
		Restart();
		Scenes.sound.masterMixer.GetFloat("SFX", out float sfx);
		Scenes.sound.masterMixer.GetFloat("Music", out float music);
		Assert.Equal(-12, sfx);
		Assert.Equal(-30, music);
		Do("click");
		Assert.True(Scenes.buttonSound.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void FacebookLoginShareBoardInfoAndLevelEvent() {
		StartGame();
		// Debug messages go to standard error, so swapping Console.Error collects what the info
		// update logs while signed out: exactly one line says Not logged in.
		StringWriter log = new StringWriter();
		TextWriter standardError = Console.Error;
		Console.SetError(log);
		FacebookManager.instance.UpdateLocalUserInfo();
		Host.Run(1);
		Console.SetError(standardError);
		Assert.Single(log.ToString().Split('\n'), line => line.Contains("Not logged in"));
		// Login loads friends from the graph.json that GameTest names in FACEBOOK_GRAPH, ranked
		// with the player last at 3.
		Do("fblogin");
		Assert.Equal(new[] { "Alex Moss", "Sam Reed", "Me" }, FacebookPanelController.instance.FriendsAdded.Select(f => f.GetComponent<FacebookPersonObject>().personName.text));
		Assert.Equal(new[] { "1", "2", "3" }, FacebookPanelController.instance.FriendsAdded.Select(f => f.GetComponent<FacebookPersonObject>().position.text));
		// The first share of the day pays 25 beans and posts once; a second share pays nothing and
		// shows the already-claimed message.
		Do("share");
		Assert.Equal(25, MagicBeanSystemController.instance.GetTotalBeans());
		Assert.Single(FB.feed);
		Do("share");
		Assert.Equal(25, MagicBeanSystemController.instance.GetTotalBeans());
		Assert.Equal("Facebook Share already claimed, try again tomorrow", NotificationController.instance.message.text);
		Do("fbinfo");
		Assert.Equal("female", JuicePrefs.GetString("FB_GENDER"));
		Assert.Equal(21, JuicePrefs.GetInt("FB_MIN_AGE"));
		FacebookManager.instance.CallAppEventLogEvent();
		Assert.Equal(new[] { "fb_mobile_level_achieved 1" }, FB.loggedEvents);
	}

	[Fact]
	public void PlayGamesSignsInWhenAskedAndUnlocksAchievements() {
		StartGame();
		Assert.False(SocialFeatureManager.isAuthenticated());
		Do("leaderboard");
		Assert.True(SocialFeatureManager.isAuthenticated());
		Assert.Equal(1, JuicePrefs.GetInt("GPGAuthDone"));
		// With the kills goal lowered to 2, the slayer achievement unlocks on the second kill, not
		// the first.
		AchievementsController.instance.killsGoal = 2;
		Kill();
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_MONSTER_SLAYER", PlayGamesPlatform.Instance.unlocked);
		Kill();
		Assert.Contains("YOUR_ACHIEVEMENT_ID_MONSTER_SLAYER", PlayGamesPlatform.Instance.unlocked);
		// Both commands print to standard output, captured here to check the listings.
		StringWriter screen = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(screen);
		Do("leaderboard");
		Do("achievements");
		Console.SetOut(console);
		Assert.Contains("Leaderboards:", screen.ToString());
		Assert.Contains("  YOUR_ACHIEVEMENT_ID_MONSTER_SLAYER", screen.ToString());
	}

	[Fact]
	public void AnalyticsAdRatingAndCheatEachDoTheirOneThing() {
		StartGame();
		Scenes.analytics.logButtonPress("Shop");
		Scenes.analytics.logResetButtonPress();
		FlurryManager.logIdleMoneyCollected(new System.Collections.Generic.Dictionary<string, string> { { "gold", "5" } });
		Assert.Equal(new[] { "Game Starts", "Install", "Shop Button Pressed", "Reset Button Pressed LVL=1", "Idle Money Collected gold=5" }, Flurry.Instance.events);
		Do("ad");
		Assert.Equal(1, HZIncentivizedAd.shown);
		Assert.False(HZIncentivizedAd.IsAvailable());
		Do("rate");
		Assert.Equal(new[] { "market://details?id=com.example.pandasfury" }, Application.openedURLs);
		// cheat grants about 1e56 gold; the tolerance of 1e44 allows for double rounding at that
		// size.
		Do("cheat");
		Assert.Equal(1e56, Gold, 1e44);
	}

	[Fact]
	public void SmallComponentsHideDestroyFollowAndKeepTheFurySlot() {
		StartGame();
		// A shown notification hides itself between 2.9 and 3.1 seconds.
		NotificationController.instance.Show();
		Host.Run(2.9f);
		Assert.True(NotificationController.instance.panel.activeSelf);
		Host.Run(0.2f);
		Assert.False(NotificationController.instance.panel.activeSelf);
		// DestroyAfter removes the object after 0.5 seconds; flash == null uses the engine Object
		// operator, which counts a destroyed object as null.
		GameObject flash = new GameObject("flash");
		flash.AddComponent<DestroyAfter>().destructionTime = 0.5f;
		Host.Run(0.4f);
		Assert.True(flash != null);
		Host.Run(0.2f);
		Assert.True(flash == null);
		Monster.transform.position = new Vector3(1, 2, 0);
		Host.Step(0.1f);
		Assert.Equal(1, DamageTextPanelController.instance.transform.position.x);
		DamageTextPanelController panel = DamageTextPanelController.instance;
		// Fury damage takes slot 0 in a large font, and the ten normal texts after it never
		// overwrite that slot.
		panel.InstanciateFuryDamage("999", true);
		for (int i = 0; i < 10; i++) {
			panel.InstantiateDamageText("1");
		}
		Assert.Equal("999", panel.TextDamage[0].DamageText.text.Trim());
		Assert.Equal(75, panel.TextDamage[0].DamageText.fontSize);
	}
}
