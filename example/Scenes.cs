/*
 * Builds the two scenes in code for the console host, with blank one-pixel sprites for all art.
 * Register hands the two builders to Host for scene indexes 0 and 1. BuildMain creates every
 * object under an inactive root and sets the fields that Awake methods read. The Placeholders
 * method fills every remaining public UnityEngine.Object field with a child named after the field.
 * Activating the root last then wakes everything together, as a loaded scene does. The static
 * handles set along the way are what Program presses and reads.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as Unity would load them: scene 0, the splash, and scene 1, the main
/// scene. Art is blank placeholders. The handles below are the buttons and panels the host presses and reads.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The order here is the row order of the stats panel, one row per code. Only "time" is marked
	/// as a time value.
	/// </summary>
	public static readonly string[] statCodes = { "time", "taps", "monsters", "cages", "bosses", "prestige", "coins", "flowers", "beans" };
	/// <summary>
	/// These handles are set while scene 1 is built and stay null before then.
	/// </summary>
	public static SkinController skinWindow;
	public static SkinFilter[] skinTabs;
	public static List<SkinButton> skinButtons;
	public static GameObject statsPanel;
	public static SoundVolumeController sound;
	public static SoundManager buttonSound;
	public static FlurryManager analytics;
	public static Text beans;

	// The stats text of each skin button, a line an id: head | body | gun | set.
	static readonly string[] skinStats = {
		"|||",
		"+20% DPS|+30% helpers DPS|+3 s boss time|Gold Mountain x3",
		"-15% boss HP|-10% enemy HP|+15% DPS|+30% helpers DPS",
		"+5 s boss time|+20% helpers DPS|+20% gold|+25% critical strike",
		"-15% boss HP|+4 s boss time|+15% critical strike|Panda's fury",
		"+25% gold|+15% critical strike|+10% animal truck|Panda clones",
		"+15% gold|+10% helpers DPS|+20% DPS|-2 enemies a stage",
		"Magic coconut|+10% gold|+5 s boss time|-20% boss HP",
		"+20% DPS|+15% gold|+4 s boss time|+20% bird chance",
		"+15% DPS|-20% boss HP|+10% critical strike|+30% DPS",
		"+5 s boss time|-15% enemy HP|+15% gold|+30% gold",
	};
	/// <summary>
	/// Indexed by skin type 0 to 3, which is also the column order in each skinStats line.
	/// </summary>
	static readonly string[] skinTypes = { "Head", "Body", "Gun", "Set" };

	/// <summary>
	/// The parent that Obj uses when none is given. It is set at the start of BuildMain.
	/// </summary>
	static GameObject root;

	public static void Register() {
		Host.RegisterScene(0, BuildSplash);
		Host.RegisterScene(1, BuildMain);
	}

	/// <summary>
	/// The splash has no root, so its objects are active and awake as soon as they are created.
	/// </summary>
	static void BuildSplash() {
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		new GameObject("Splash").AddComponent<SplashScriptController>();
		new GameObject("FacebookManager").AddComponent<FacebookManager>();
		new GameObject("SocialFeatureManager").AddComponent<SocialFeatureManager>();
	}

	static void BuildMain() {
		// Everything is wired under an inactive root, then woken at once, as a loaded scene is.
		root = new GameObject("Main");
		// Awake does not run on components under an inactive object. Fields set below are
		// therefore in place before any of them wakes.
		root.SetActive(false);
		// The camera's Animator is handed to GameManager as CamShaker.
		Animator camShaker = Add<Camera>("Main Camera").gameObject.AddComponent<Animator>();
		Add<EventSystem>("EventSystem");
		Add<StatisticsController>("Statistics");
		Add<FruitBonusController>("FruitBonus");
		Add<SkinBonusController>("SkinBonus");
		Add<NumberToString>("NumberToString");
		beans = Add<Text>("BeansText");
		Add<GoldSystemController>("Gold").idlegoldbutton = Obj("IdleGoldButton", null, false);
		// MagicBeanSystemController's Awake writes the saved count into beansText. The field must
		// therefore be set before the root is activated.
		Add<MagicBeanSystemController>("Beans").beansText = beans;
		Add<MagicFlowerSystemController>("Flowers");
		Add<AchievementsController>("Achievements");
		Add<HelpersController>("Helpers").helpers = new[] {
			new HelperClass { id = "owl", baseDps = 2 }, new HelperClass { id = "fox", baseDps = 5 }, new HelperClass { id = "bear", baseDps = 12 } };
		Add<SkillsManager>("Skills");
		Placeholders(Add<TutorialController>("Tutorial"));
		BackgroundChanger background = Add<BackgroundChanger>("Background");
		// BackgroundChanger's Awake indexes backgrounds by the saved choice modulo its length. The
		// three sprites and the renderer must exist before waking.
		background.backgrounds = new[] { Blank("forest"), Blank("lake"), Blank("mountain") };
		background.background = background.gameObject.AddComponent<SpriteRenderer>();
		NotificationController notification = Placeholders(Add<NotificationController>("Notifications"));
		notification.panel.SetActive(false);
		// The panel starts hidden. DeactivateAfterTime with time 3 is attached so that a shown
		// notification can hide itself again.
		notification.panel.AddComponent<DeactivateAfterTime>().time = 3;
		MonstersController monster = Add<MonstersController>("Monster");
		monster.anim = monster.gameObject.AddComponent<Animator>();
		DamageTextPanelController damageTexts = Add<DamageTextPanelController>("DamageTexts");
		damageTexts.gameObject.AddComponent<FollowPosition>().target = monster.gameObject;
		// A pool of eight inactive damage texts under the panel, which follows the monster's
		// position.
		for (int i = 0; i < 8; i++) {
			DamageTextController text = Placeholders(Add<DamageTextController>("DamageText" + i, damageTexts.gameObject, false));
			text.DamageText.fontSize = 50;
		}
		CoinSystemController coins = Add<CoinSystemController>("Coins");
		// Twenty pooled coins, created inactive, so their OnEnable does not move them or schedule
		// Collect until the game enables one.
		for (int i = 0; i < 20; i++) {
			Add<CoinController>("Coin" + i, coins.gameObject, false);
		}
		analytics = Add<FlurryManager>("Flurry");
		sound = Add<SoundVolumeController>("Sound");
		sound.masterMixer = new AudioMixer();
		buttonSound = Add<SoundManager>("ButtonSound");
		buttonSound.gameObject.AddComponent<AudioSource>();
		statsPanel = Obj("StatsPanel", null, false);
		foreach (string code in statCodes) {
			// Name is added before Value, making it child 0 and Value child 1, which is the order
			// Program's Show reads.
			GameObject row = Obj(code, statsPanel);
			StatName statName = Placeholders(Add<StatName>("Name", row));
			statName.code = code;
			StatValue statValue = Placeholders(Add<StatValue>("Value", row));
			statValue.code = code;
			statValue.isTime = code == "time";
		}
		GameObject panda = Obj("Panda");
		// The panda gets three separate AudioSources for PlayAudioShootDuplicate.
		panda.AddComponent<PlayAudioShootDuplicate>().sources = new[] { panda.AddComponent<AudioSource>(), panda.AddComponent<AudioSource>(), panda.AddComponent<AudioSource>() };
		Dress(panda.AddComponent<SkinController>());
		Add<PandaCloneShooter>("PandaCloneShooter").panda = Obj("PandaClone", null, false);
		GameObject buyBeansPrompt = Obj("BuyBeansPrompt", null, false);
		BuildSkinWindow(buyBeansPrompt);
		BuildFacebookBoard();

		GameManager game = Add<GameManager>("GameManager");
		game.Enemy = monster.anim;
		game.CamShaker = camShaker;
		game.panda = panda;
		game.humitopos = panda.transform;
		game.buyBeansPrompt = buyBeansPrompt;
		game.secondsToKillBoss = 30;
		game.activecolor = new Color(1, 0.8f, 0);
		// Runs after the hand-set fields above so it only fills what is still null. Its
		// placeholders start active, so the list below hides those that must start hidden.
		Placeholders(game);
		foreach (GameObject hidden in new[] { game.BossButton, game.BossTimer, game.worlTransitioner.gameObject, game.plus10, game.plus100, game.prestigePrompt,
			game.prestigeButton.gameObject, game.Tucan, game.humito, (GameObject)game.HitParticle, game.levelUpAnimation, game.LVLUpFlash }) {
			hidden.SetActive(false);
		}
		game.levelUpAnimation.AddComponent<DestroyAfter>().destructionTime = 1;
		game.LVLUpFlash.AddComponent<DestroyAfter>().destructionTime = 0.5f;
		Add<InfoBarController>("InfoBar").prestigeButton = game.prestigeButton.gameObject;
		// Waking the root wakes every object built above in one step.
		root.SetActive(true);
	}

	static void BuildSkinWindow(GameObject buyBeansPrompt) {
		GameObject window = Obj("SkinWindow", null, false);
		skinButtons = new List<SkinButton>();
		List<GameObject>[] byType = { new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>() };
		for (int type = 0; type < 4; type++) {
			// Ids 0 to 10 make 11 buttons for each of the four types, 44 in all. The id also picks
			// the row of skinStats.
			for (int id = 0; id <= 10; id++) {
				SkinButton button = Add<SkinButton>(skinTypes[type] + id, window);
				button.gameObject.AddComponent<Image>();
				button.id = id;
				button.type = type;
				Placeholders(button);
				button.itemName.text = skinTypes[type] + " " + id;
				// The column is the type. For example, id 1 with type 2 (Gun) takes the third
				// field, "+3 s boss time". Id 0 gets an empty string.
				button.itemStats.text = skinStats[id].Split('|')[type];
				// Sets cost 250 a step and other types cost 100. Set 4 therefore shows 1000, and
				// every id 0 shows 0.
				button.itemPrice.text = (id * (type == 3 ? 250 : 100)).ToString();
				skinButtons.Add(button);
				byType[type].Add(button.gameObject);
			}
		}
		skinTabs = new SkinFilter[4];
		for (int type = 0; type < 4; type++) {
			skinTabs[type] = Add<SkinFilter>(skinTypes[type] + "Tab", window);
			skinTabs[type].aura = Obj("Aura", skinTabs[type].gameObject);
			skinTabs[type].aura.AddComponent<Image>();
			// Only the Head tab starts selected.
			skinTabs[type].isSelected = type == 0;
		}
		// Each tab enables its own 11 buttons and disables the other 33 buttons and the auras of
		// the other three tabs.
		for (int type = 0; type < 4; type++) {
			List<GameObject> others = new List<GameObject>();
			List<GameObject> auras = new List<GameObject>();
			for (int other = 0; other < 4; other++) {
				if (other != type) {
					others.AddRange(byType[other]);
					auras.Add(skinTabs[other].aura);
				}
			}
			skinTabs[type].enabledButtons = byType[type].ToArray();
			skinTabs[type].disableButtons = others.ToArray();
			skinTabs[type].disableAura = auras.ToArray();
		}
		skinWindow = Add<SkinController>("PreviewPanda", window);
		skinWindow.windowSelectionPanda = true;
		List<GameObject> all = new List<GameObject>();
		foreach (List<GameObject> buttons in byType) {
			all.AddRange(buttons);
		}
		skinWindow.skinButtons = all.ToArray();
		skinWindow.characterSelectionWindow = window;
		skinWindow.magicBeans = beans;
		skinWindow.buyBeansPrompt = buyBeansPrompt;
		Dress(skinWindow);
		// Placeholders runs after Dress, so the parts and sprite arrays set by Dress are kept. The
		// buying prompt it creates starts hidden.
		Placeholders(skinWindow).skinBuyingPrompt.SetActive(false);
	}

	static void BuildFacebookBoard() {
		FacebookPanelController board = Add<FacebookPanelController>("FacebookBoard");
		board.gameObject.AddComponent<Animator>();
		board.personsPanel = Obj("Persons", board.gameObject);
		// The Me and Friend rows are created under the persons panel and handed to the board as
		// its panels.
		board.mePanel = Placeholders(Add<FacebookPersonObject>("Me", board.personsPanel)).gameObject;
		board.friendPanel = Placeholders(Add<FacebookPersonObject>("Friend", board.personsPanel)).gameObject;
		Placeholders(board);
	}

	/// <summary>Gives a panda its 8 sprite parts and the sprites of skin ids 0 to 10.</summary>
	static void Dress(SkinController skin) {
		// Eight child parts, each with its own SpriteRenderer.
		skin.components = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			skin.components[i] = Obj("Part" + i, skin.gameObject);
			skin.components[i].AddComponent<SpriteRenderer>();
		}
		// Each public Sprite[] field of SkinController gets 11 blank sprites, one for each skin id
		// from 0 to 10. For example, a field named f gets sprites named f0 to f10.
		foreach (FieldInfo f in typeof(SkinController).GetFields()) {
			if (f.FieldType == typeof(Sprite[])) {
				Sprite[] sprites = new Sprite[11];
				for (int id = 0; id < sprites.Length; id++) {
					sprites[id] = Blank(f.Name + id);
				}
				f.SetValue(skin, sprites);
			}
		}
	}

	/// <summary>
	/// Creates a named object under parent, or under root when parent is null, and then sets its
	/// active state.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject(name);
		g.transform.SetParent((parent ?? root).transform);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component {
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// A 1×1 texture with its pivot at the centre stands in for every sprite.
	/// </summary>
	static Sprite Blank(string name) {
		Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	/// <summary>Fills each reference of the script still unset with a placeholder child named after the field.</summary>
	static T Placeholders<T>(T script) where T : Component {
		// Only public instance fields are visited. Fields already set and fields whose type is not
		// a UnityEngine.Object are skipped.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (f.GetValue(script) != null || !typeof(Object).IsAssignableFrom(f.FieldType)) {
				continue;
			}
			if (f.FieldType == typeof(Sprite)) {
				f.SetValue(script, Blank(f.Name));
			} else if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Object)) {
				f.SetValue(script, Obj(f.Name, script.gameObject));
			} else if (f.FieldType == typeof(Transform)) {
				f.SetValue(script, Obj(f.Name, script.gameObject).transform);
			} else if (typeof(Component).IsAssignableFrom(f.FieldType)) {
				// AddComponent<T> is called through reflection so that the field's own component
				// type is added to a new child.
				MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType);
				f.SetValue(script, add.Invoke(Obj(f.Name, script.gameObject), null));
			}
		}
		return script;
	}
}
