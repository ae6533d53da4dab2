/*
 * xUnit tests of game rules: coin splitting, short number text, skin modifiers, set ownership, the
 * Facebook board, time-played text and stored doubles. Each test seeds state through JuicePrefs, a
 * written graph file, a new component or StartGame from GameTest. It then advances the host with
 * Host.Step or Host.Run and asserts on singletons such as CoinSystemController.instance and
 * FacebookPanelController.instance. Prefs are always written before the call that reads them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, related cases grouped.</summary>
public class RuleTests : GameTest {
	/// <summary>
	/// Disables every coin first, so only coins the split activates are counted, then sorts their
	/// values ascending so the order they drop in doesn't matter.
	/// </summary>
	static double[] Drops(Action split) {
		CoinSystemController.instance.DisableAllCoins();
		split();
		return CoinSystemController.instance.Coins.Where(c => c.gameObject.activeSelf).Select(c => c.value).OrderBy(v => v).ToArray();
	}

	[Fact]
	public void SplitInCoinsPaysTheWholeAmountInCoinsOfTheRightSize() {
		StartGame();
		CoinSystemController coins = CoinSystemController.instance;
		// An amount below one still pays a single coin of 1, rounding up.
		Assert.Equal(new double[] { 1 }, Drops(() => coins.SplitInCoins(0.4, 5)));
		Assert.Equal(new double[] { 37.5 }, Drops(() => coins.SplitInCoins(37.5, 1)));
		Assert.Equal(new double[] { 1, 1, 1, 1 }, Drops(() => coins.SplitInCoins(3.5, 5)));
		// A count of 5 is an upper bound: 7 pays four coins, 1+2+2+2, not five.
		Assert.Equal(new double[] { 1, 2, 2, 2 }, Drops(() => coins.SplitInCoins(7, 5)));
		Assert.Equal(new double[] { 5, 10, 10, 10, 10 }, Drops(() => coins.SplitInCoins(45, 5)));
		Assert.Equal(new double[] { 1, 20, 20, 20, 20 }, Drops(() => coins.SplitInCoins(81, 5)));
		Assert.Equal(new double[] { 50, 100, 100 }, Drops(() => coins.SplitInCoins(250, 5)));
		Assert.Equal(new double[] { 100, 150, 150, 150, 150, 150 }, Drops(() => coins.SplitInCoins(850, 5)));
		Assert.Equal(Enumerable.Repeat(400.0, 5), Drops(() => coins.SplitInCoins(2000, 5)));
		Assert.Equal(Enumerable.Repeat(1.0, 18), Drops(() => coins.SplitInCoins(18, 10)));
		Assert.Equal(new double[] { 1, 1, 1 }, Drops(() => coins.SplitInCoins(3, 10)));
		// A remainder too small for the coin size is added as an extra coin: 1003 pays five 200s
		// plus a 3.
		Assert.Equal(new double[] { 3, 200, 200, 200, 200, 200 }, Drops(() => coins.SplitInCoins(1003, 5)));
		Vector3 spot = new Vector3(3, 4, 0);
		// The overload that takes a position splits 300 into fifteen 20s, and every coin sits at
		// the given x.
		Assert.Equal(Enumerable.Repeat(20.0, 15), Drops(() => coins.SplitInCoins(300, spot, 15)));
		Assert.All(coins.Coins.Where(c => c.gameObject.activeSelf), c => Assert.Equal(spot.x, c.transform.position.x));
		Assert.Equal(new double[] { 1, 2, 2, 2 }, Drops(() => coins.SplitInCoins(7, spot, 5)));
	}

	/// <summary>
	/// After T the suffixes run through two letters from aa. At 1e15 that gives "1aa", and 1e56
	/// reads "100an". 999.9 is cut to "999", not rounded.
	/// </summary>
	[Theory]
	[InlineData(999.9, "999")]
	[InlineData(1500, "1.5K")]
	[InlineData(1234567, "1.23M")]
	[InlineData(2e9, "2B")]
	[InlineData(3e12, "3T")]
	[InlineData(1e15, "1aa")]
	[InlineData(4.5e18, "4.5ab")]
	[InlineData(1e56, "100an")]
	public void NumberToStringShortensWithSuffixes(double value, string text) {
		Assert.Equal(text, new GameObject().AddComponent<NumberToString>().Convert(value));
	}

	[Fact]
	public void SkinModifiersStackRecountAndAddTheSetBonus() {
		SkinBonusController skins = new GameObject().AddComponent<SkinBonusController>();
		Host.Step(0);
		JuicePrefs.SetInt("HeadSkinSelected", 1);
		JuicePrefs.SetInt("GunSkinSelected", 2);
		// The second call must give the same total, 35, not 70, so modifiers are recounted on each
		// call rather than added on.
		skins.setModifiers();
		skins.setModifiers();
		Assert.Equal(35, skins.DpsModifier);
		Assert.False(skins.goldMountain);
		foreach (string key in new[] { "HeadSkinSelected", "BodySkinSelected", "GunSkinSelected" }) {
			JuicePrefs.SetInt(key, 5);
		}
		// All three pieces on skin 5 trigger the set bonus, and the DPS modifier drops to 0.
		skins.setModifiers();
		Assert.Equal(0, skins.DpsModifier);
		Assert.Equal(25, skins.goldDropModifier);
		Assert.Equal(15, skins.criticalStrikeModifier);
		Assert.True(skins.pandaClones);
	}

	[Fact]
	public void SetButtonIsOwnedOnlyWithAllThreePieces() {
		GameObject g = new GameObject("Set4");
		g.SetActive(false);
		g.AddComponent<Image>();
		SkinButton set = g.AddComponent<SkinButton>();
		set.id = 4;
		set.type = 3;
		set.ownedSprite = new GameObject("Owned");
		// The set's own bought flag alone doesn't mark it owned. Ownership comes only from pieces
		// 0 to 2, even after that flag is cleared.
		JuicePrefs.SetInt("Skin4.3Bought", 1);
		set.updateButton();
		Assert.False(set.ownedSprite.activeSelf);
		for (int i = 0; i < 3; i++) {
			JuicePrefs.SetInt("Skin4." + i + "Bought", 1);
		}
		JuicePrefs.SetInt("Skin4.3Bought", 0);
		set.updateButton();
		Assert.True(set.ownedSprite.activeSelf);
	}

	/// <summary>
	/// Reads each row as its position, name and score joined by spaces.
	/// </summary>
	static string[] Board() {
		return FacebookPanelController.instance.FriendsAdded.Select(f => f.GetComponent<FacebookPersonObject>())
			.Select(p => p.position.text + " " + p.personName.text + " " + p.highScore.text).ToArray();
	}

	[Fact]
	public void FacebookBoardKeepsTheSavedStageWithoutAScoreOfThePlayersOwn() {
		StartGame();
		JuicePrefs.SetInt("max_lvl", 7);
		Do("fblogin");
		Assert.Equal(new[] { "1 Alex Moss 14", "2 Me 7", "3 Sam Reed 3" }, Board());
		Assert.Equal(7, JuicePrefs.GetInt("max_lvl"));
		// Fetching the info again and running the host must keep the saved stage of 7 as the
		// player's score.
		FacebookPanelController.instance.getInfo();
		Host.Run(1);
		Assert.Equal(new[] { "1 Alex Moss 14", "2 Me 7", "3 Sam Reed 3" }, Board());
	}

	[Fact]
	public void FacebookBoardShowsFiveAroundThePlayer() {
		string graph = Path.Combine(dataPath, "graph.json");
		Directory.CreateDirectory(dataPath);
		// The player scores 35 against seven friends scoring 10 to 70. The board shows two rows
		// above and two below, 50, 40, Me, 30, 20, numbered 1 to 5 within that window.
		File.WriteAllText(graph, "{\"me\":{\"id\":\"1\",\"name\":\"Me\",\"score\":35},\"friends\":["
			+ string.Join(",", Enumerable.Range(1, 7).Select(i => "{\"id\":\"f" + i + "\",\"name\":\"F" + i * 10 + "\",\"score\":" + i * 10 + "}")) + "]}");
		Environment.SetEnvironmentVariable("FACEBOOK_GRAPH", graph);
		StartGame();
		Do("fblogin");
		Assert.Equal(new[] { "1 F50 50", "2 F40 40", "3 Me 35", "4 F30 30", "5 F20 20" }, Board());
		Assert.All(FacebookPanelController.instance.FriendsAdded, f => Assert.NotNull(f.GetComponent<FacebookPersonObject>().profilePicture.sprite));
	}

	[Fact]
	public void TimePlayedReadsInDaysHoursMinutesAndSeconds() {
		// 90061 seconds is 86400 + 3600 + 60 + 1, which reads as one of each unit.
		JuicePrefs.SetDouble("Stat_Value_time", 90061);
		new GameObject().AddComponent<StatisticsController>();
		new GameObject().AddComponent<NumberToString>();
		Host.Step(0);
		GameObject g = new GameObject();
		// The object stays inactive so the fields are set before Unity wakes the component on
		// activation.
		g.SetActive(false);
		StatValue time = g.AddComponent<StatValue>();
		time.uitext = g.AddComponent<Text>();
		time.code = "time";
		time.isTime = true;
		g.SetActive(true);
		Host.Step(0);
		Assert.Equal("1 d 1 h 1 m 1 s", time.uitext.text);
	}

	[Fact]
	public void JuicePrefsKeepsDoublesExactly() {
		// These values don't survive a short decimal round trip, for example 0.1 + 0.2 =
		// 0.30000000000000004.
		double[] values = { 0.1 + 0.2, 1e56 / 3, -123.456e-7 };
		for (int i = 0; i < values.Length; i++) {
			JuicePrefs.SetDouble("d" + i, values[i]);
		}
		Application.persistentDataPath = dataPath;
		for (int i = 0; i < values.Length; i++) {
			Assert.Equal(values[i], JuicePrefs.GetDouble("d" + i));
		}
	}
}
