using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Facebook;
using System.Collections.Generic;
using SmartLocalization;


public class GameManager : MonoBehaviour {
	public static GameManager instance;
	#region references

	public Image enemycounter;
	public Animator Enemy;

	public Image monsterhpbar;
	public Image monstertimebar;

	public Text monsterhptext;
	public Text monstertimetext;


	public Text goldtext;
	public Text goldtext2;
	public Text goldtext3;
	public Text charleveltext;
	public Text nextdamageprice;
	public Text nextdamage;
	public Text tapdamagetext;
	public Text tapdamagetext2;
	public Text tapdamagetext3;
	public Text BossButtonText;
	public Text MonsterLevel;
	public Text MonsterCounter;
	public Text DPSText;
	public Image PandaIncrementer;

	public GameObject BossButton;
	public GameObject BossTimer;

	public Animator CamShaker;

	public Animator Fader;
	public Animator Transitioner;
	public Text TransText;

	public Animator worlTransitioner;
	public Image worldTransitionerImage;
	public Color activecolor;

	public Sprite Pawtomatic;
	public Object HitParticle;
	#endregion

	#region vars
	public float secondsToKillBoss;
	private float secondsLeftToKillBoss = 0;
	public int level = 1;
	public double damage;
	private double damagecost;
	private double dps = 0;
	private float critchance = 100;
	private float critdamage = 1;
	private double nextd=1,critd=0;
	private Vector3 touchPosition;
	private Touch touch;
	private double gold=0,acum=0;
	private bool isautotap = false;
	private int autotapruns = 0;
	private bool isholding=false;
	private MonstersController MonsterC;

	public GameObject Tucan;
	public Animator Shooter;
	public Animator PandaAnim;

	public ParticleSystem fireshoot;

	public GameObject humito;
	public Transform humitopos;

	private double currdamage;

	public GameObject plus10;
	public GameObject plus100;

	private bool plus10active=false,plus100active=false;
	private float plus10sec, plus100sec;

	public GameObject prestigePrompt;
	public Button prestigeButton;
	public Text prestigeHelperLvlBonus;
	public Text prestigeStageBonus;
	public Text prestigeFullTeamBonus;
	public Text prestigeTotalBonus;
	private int prestigeTotalFlowerBonus;

	public GameObject levelUpAnimation;
	public AudioSource lvlUpSound;
	public GameObject LVLUpFlash;

	public GameObject panda;


	public int prestigeLevel = 10;
	public GameObject facebookShareButton;

	public GameObject buyBeansPrompt;

    private string status = string.Empty;

	private void OnGUI(){
	}
	#endregion

	#region Unity Methods

	void Awake()
	{
		instance = this;
		level = JuicePrefs.GetInt("GM_level",1);
		nextd = JuicePrefs.GetDouble("GM_nextd",1);
		acum = JuicePrefs.GetDouble("GM_nextd",0);
		damage = JuicePrefs.GetDouble("GM_damage",1);
	}

	private bool tap = false;

	void Start () {

		if(JuicePrefs.GetInt("FB_Ssharedone",0) == 1){
			facebookShareButton.SetActive(false);
		}

		Invoke ("StartDPS", 0.5f);


		MonsterC = MonstersController.instance;

		if (level < 2) {
			damagecost=PandaMath.GetUpgradeCost(level, PandaMath.PandaDamageBaseCost);
		}else{
			damagecost=PandaMath.GetUpgradeCost(level, PandaMath.PandaDamageBaseCost+PandaMath.IncreasedEfectiveness(level)*.75);
		}

		nextdamage.text= "+"+NumberToString.instance.Convert(nextd)+" DMG";
		charleveltext.text = LanguageManager.Instance.GetTextValue("Game.Levelabb")+": "+ level;
		nextdamageprice.text = NumberToString.instance.Convert(damagecost);


		Heyzap.HZIncentivizedAd.Fetch();
	}

	void StartDPS()
	{
		checkPrestige ();
		getBonuses ();
		StartCoroutine (CalculateDPS ());
		StartCoroutine (TucanSpawner());
	}

    public void addCheatMoney()
    {
        CoinSystemController.instance.SplitInCoins(1e+56, 2f);
    }

	void checkPrestige(){
		if(level >= prestigeLevel){
			prestigeButton.enabled = true;
			InfoBarController.activateButton = true;
		}else{
			prestigeButton.enabled = false;
			InfoBarController.deactivateButton = true;
		}
	}

	IEnumerator TucanSpawner(){
		while (true) {
			Instantiate (Tucan);
			yield return new WaitForSeconds (Random.Range (
				180 - 180 * SkinBonusController.instance.tucanModifier / 100,
				540 - 540 * SkinBonusController.instance.tucanModifier / 100));
		}
	}


	IEnumerator CalculateDPS(){
		MonsterC.enabled=true;
		while (true) {
			AchievementsController.instance.UpdateDPS (dps * 4+HelpersController.instance.GetTotalDPS ());
			if (DPSText != null) {
				DPSText.text = NumberToString.instance.Convert(dps * 4);
			}
			dps = 0;
			yield return new WaitForSeconds (0.25f);
		}
	}

	void FixedUpdate(){
		{

			if (MonsterC.onBoss && MonsterC.mType > MonstersController.TypeOfMonster.Normal && secondsLeftToKillBoss >= 0) {
				secondsLeftToKillBoss -= Time.fixedDeltaTime;

				if (secondsLeftToKillBoss <= 0) {
					DeactivateBoss ();
				}
				monstertimebar.fillAmount = secondsLeftToKillBoss / (secondsToKillBoss + SkinBonusController.instance.bossTimeModifier);
				monstertimetext.text = secondsLeftToKillBoss.ToString ("F2");

			}


			if(GoldSystemController.instance.GetGold() < damagecost){
				PandaIncrementer.color = Color.gray;
			}else{
				PandaIncrementer.color = activecolor;
			}
		}
	}

	void Update( ) {
		currdamage = (damage + damage*PandaMath.GetTapDamageBonus ())*PandaMath.DamageAllBonus ();
		currdamage += currdamage*FruitBonusController.instance.DpsModifier;
		if (MonsterC.mType == MonstersController.TypeOfMonster.Boss || MonsterC.mType == MonstersController.TypeOfMonster.MiniBoss) {
			currdamage += currdamage*FruitBonusController.instance.bossDamageModifier;
		}
		tapdamagetext.text = NumberToString.instance.Convert(currdamage)+" DMG";

		if (Input.touchCount > 0)
		{
			Touch firstTouch = Input.GetTouch(0);

			if (firstTouch.phase == TouchPhase.Began)
			{
				isholding=true;

				touch = Input.GetTouch(0);

				if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
				{
					tap=true;
					AchievementsController.instance.UpdateTaps();

					touchPosition =Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10f));
					var obj = Object.Instantiate(HitParticle, touchPosition, Quaternion.identity);
					Destroy(obj,0.25f);
				}

			}


		}
		if (Input.touchCount > 0) {

			Touch t = Input.GetTouch (0);

			if (t.phase == TouchPhase.Ended) {
				isholding=false;
			}

		}

		if(tap){

			StatisticsController.instance.addStat("taps",1);
			PandaAnim.SetTrigger("shoot");
			Shooter.SetTrigger("shoot");
			panda.GetComponent<PlayAudioShootDuplicate>().PlayShoot();
			fireshoot.Play();
			Destroy(Instantiate(humito, humitopos.position, Quaternion.identity),5);
			if (TutorialController.instance != null) {
				if (!TutorialController.instance.tappedMonster) {
					JuicePrefs.SetInt ("TutorialclickedTapMonster", 1);
					TutorialController.instance.tappedMonster = true;
				}
			}
		}

		if (tap && MonsterC.GetMonsterHP () > 0) {
			//Money Shot
			if(SkillsManager.instance.MoneyShotActive){
				gold=System.Math.Floor(PandaMath.GetFibonacciForLevel(MonsterC.level,1,1,1,1)*PandaMath.GetGoldBonus(false,false));
				gold=gold * SkillsManager.instance.MoneShotValue;
				CoinSystemController.instance.SplitInCoins(gold,1);
			}
			//Money Shot
			
			MonsterC.Hit();
			currdamage = (damage + damage*PandaMath.GetTapDamageBonus())* PandaMath.DamageAllBonus ();
			currdamage += currdamage*FruitBonusController.instance.DpsModifier;
			if (MonsterC.mType == MonstersController.TypeOfMonster.Boss || MonsterC.mType == MonstersController.TypeOfMonster.MiniBoss) {
				currdamage += currdamage*FruitBonusController.instance.bossDamageModifier;
			}
			if (Random.Range (0, 100) > PandaMath.CurrentCritChance ()) {
				currdamage += currdamage * FruitBonusController.instance.criticalDamageModifier;
				MonsterC.DamageMonster (currdamage, true);
				dps += currdamage;
			} else {
				if(MonsterC.onBoss){
					critd = currdamage*Random.Range(PandaMath.TapCritDamageMin,PandaMath.TapCritDamageMax)*PandaMath.CurrentCritDamage()*PandaMath.CurrentCritDamageOnBoss();
				}else{
					critd = currdamage*Random.Range(PandaMath.TapCritDamageMin,PandaMath.TapCritDamageMax)*PandaMath.CurrentCritDamage();
				}

				AchievementsController.instance.UpdateCrits();
				critd += critd * FruitBonusController.instance.criticalDamageModifier;
				MonsterC.DamageMonster (critd, true);
				CamShaker.SetTrigger ("crit");
				dps += critd;
			}
		}


		if (MonsterC.GetMonsterHP () <= 0 && !MonsterC.isDead) {
			AchievementsController.instance.UpdateKills ();
			//aqui comienza
			MonsterC.Die ();
			MonsterC.isDead = true;


			if (MonsterC.onBoss && MonsterC.mType > MonstersController.TypeOfMonster.Normal) {
				BossButton.SetActive (false);
				BossTimer.SetActive (false);

				
				gold=PandaMath.DecreasedEfectiveness(MonsterC.level)*System.Math.Floor(PandaMath.GetFibonacciForLevel(MonsterC.level,1,1,1,1)*PandaMath.GetGoldBonus(true,false));
				gold=gold*PandaMath.GetGoldAllBonus();
				gold=gold* PandaMath.GetGoldMonstereBonus();
				//Added fruitdrop modifier
				gold += gold *  FruitBonusController.instance.goldDropModifier;

				if(MonsterC.mType > MonstersController.TypeOfMonster.MiniBoss){
					gold=gold*PandaMath.GetGoldBossBonus();
					Transition();
					Invoke ("ResetMonster",2.05f);
					if(MonsterC.level >= 50 && MonsterC.mType==MonstersController.TypeOfMonster.Boss){
						MagicFlowerSystemController.instance.AddFlowers(1);
					}
					if(FacebookPanelController.instance != null){
						FacebookPanelController.instance.getInfo();
					}
				}else{
					Invoke ("ResetMonster", 0.33f);
				}
				CoinSystemController.instance.SplitInCoins(gold+gold*SkinBonusController.instance.goldDropModifier/100,5);
			} else {
				gold=System.Math.Floor(PandaMath.GetFibonacciForLevel(MonsterC.level,1,1,0.98,0.95)*PandaMath.GetGoldBonus(false,MonsterC.mType == MonstersController.TypeOfMonster.Cage));
				gold=gold*PandaMath.GetGoldAllBonus();
				if(MonsterC.mType == MonstersController.TypeOfMonster.Cage){
					AchievementsController.instance.UpdateCages();
					gold=gold*PandaMath.GetGoldCageBonus();
					CoinSystemController.instance.SplitInCoins(gold+gold*SkinBonusController.instance.goldDropModifier/100,10);
					
				}else{
					CoinSystemController.instance.SplitInCoins(gold+gold*SkinBonusController.instance.goldDropModifier/100,5);
				}

				Invoke ("ResetMonster", 0.33f);
			}
		}
		//aqui termina
		tap = false;


		goldtext.text = NumberToString.instance.Convert(GoldSystemController.instance.GetGold());
		goldtext2.text=goldtext3.text =goldtext.text;

		monsterhpbar.fillAmount =(float)(MonsterC.GetMonsterHP()/MonsterC.currentMaxHealth);
		monsterhptext.text = NumberToString.instance.Convert(MonsterC.GetMonsterHP());

		tapdamagetext.text = NumberToString.instance.Convert (currdamage) + " DMG";
		tapdamagetext2.text = "Tap Damage: " + NumberToString.instance.Convert(damage);
		tapdamagetext3.text = tapdamagetext2.text;

		MonsterLevel.text = MonsterC.level.ToString();

		if (JuicePrefs.GetInt ("max_lvl",0) < MonsterC.level) {
			JuicePrefs.SetInt ("max_lvl", MonsterC.level);
		}
		float maxMonsters = (int)(MonsterC.maxMonsters + SkinBonusController.instance.enemiesPerLevelModifier);
		maxMonsters -= (int)(maxMonsters*FruitBonusController.instance.enemiesPerLevelModifier);
		MonsterCounter.text=MonsterC.monstersKilled.ToString()+"/"+maxMonsters.ToString();
		enemycounter.fillAmount = MonsterC.monstersKilled/maxMonsters;


		if(MonsterC.onBoss){
			BossButton.SetActive(true);
			if(MonsterC.mType > MonstersController.TypeOfMonster.Normal){
				BossButtonText.text="LEAVE\nBATTLE";
			}else{
				BossButtonText.text="FIGHT\nBOSS!";
			}
		}else{
			BossButton.SetActive(false);
			BossTimer.SetActive(false);


		}
	}

	public void TapScreen(){
		tap = true;
	}

	private void ResetMonster(){
		MonsterC.monstersKilled ++;


		if(MonsterC.onBoss && MonsterC.mType>MonstersController.TypeOfMonster.Normal){
			MonsterC.onBoss = false;
			MonsterC.monstersKilled = 0;
			MonsterC.level ++;
			if(!SocialFeatureManager.isAuthenticated() && MonsterC.level >= 5 ){
				JuicePrefs.SetInt("GPGAuthDone",1);
				SocialFeatureManager.current.AuthenticateUser();

			}
			SocialFeatureManager.PostToLeaderBoard(MonsterC.level);
			MonsterC.mType=MonstersController.TypeOfMonster.Normal;
		}
		
		float maxMonsters = (int)(MonsterC.maxMonsters + SkinBonusController.instance.enemiesPerLevelModifier);
		maxMonsters -= (int)(maxMonsters*FruitBonusController.instance.enemiesPerLevelModifier);
		if(MonsterC.monstersKilled >= maxMonsters){
			MonsterC.monstersKilled = (int)maxMonsters;
			if(!MonsterC.onBoss){
				ActivateBoss();
			}
		}
		
		
		goldtext.text = NumberToString.instance.Convert(GoldSystemController.instance.GetGold());

		MonsterC.totalMonstersKilled++;

		MonsterC.isDead = false;
		MonsterC.SetMonsterHP();


	}

	private void ResetMonsterNoBonus(){
		JuicePrefs.SetInt ("BossCount", JuicePrefs.GetInt ("BossCount", 0) - 1);

		MonsterC.isDead = false;
		MonsterC.SetMonsterHP();
		
		switch(MonsterC.mType){
		case MonstersController.TypeOfMonster.MiniBoss:
			Fader.SetTrigger("activate");
			TransText.text="UnderBoss";
			Transitioner.SetTrigger ("trasition");
			break;
		case MonstersController.TypeOfMonster.Boss:
			Fader.SetTrigger("activate");
			TransText.text="Big Boss!";
			Transitioner.SetTrigger ("trasition");
			break;


		default:
			break;
		}
	}

	private void ResetMonsterPrestige(){
		MonsterC.monstersKilled = 0;
		MonsterC.onBoss = false;
		MonsterC.level = 1;


		SocialFeatureManager.PostToLeaderBoard(MonsterC.level);
		MonsterC.mType=MonstersController.TypeOfMonster.Normal;
		JuicePrefs.SetInt ("BossCount", 0);
		MonsterC.isDead = false;
		MonsterC.SetMonsterHP();
	}

	public void IncreaseDamage(bool showAnimation){

		if(GoldSystemController.instance.GetGold() >= damagecost*12 && !plus10active){
			plus10sec=3;
			StartCoroutine(ActivatePlus10());
		}
		if(GoldSystemController.instance.GetGold() >= damagecost*120 && !plus100active){
			plus100sec=3;
			StartCoroutine(ActivatePlus100());

		}





		if (GoldSystemController.instance.GetGold() >= damagecost) {
			GoldSystemController.instance.SubstractGoldInmediate(damagecost);
			
			
			damagecost=PandaMath.GetUpgradeCost(level, PandaMath.PandaDamageBaseCost+PandaMath.IncreasedEfectiveness(level)*.75);
			damage += nextd;
			
			level++;
			charleveltext.text = LanguageManager.Instance.GetTextValue("Game.Levelabb")+": "+ level;
			nextdamageprice.text = NumberToString.instance.Convert(damagecost);
			double temp =nextd;
			nextd=PandaMath.GetUpgradeDamage(level, PandaMath.PandaDamageBase*3/(1+level/1000))-damage;

			if(level >= 39 && nextd < 11){
				nextd =11;
			}
			if(level < 39){
				nextd = 10;
			}
			if(level < 37){
				nextd = 9;
			}
			if(level <35){
				nextd = 8;
			}
			if(level <32){
				nextd = 7;
			}
			if(level <28){
				nextd = 6;
			}
			if(level <25){
				nextd = 5;
			}
			if(level <21){
				nextd = 4;
			}
			if(level <17){
				nextd = 3;
			}
			if(level <12){
				nextd = 2;
			}
			if(level <7){
				nextd = 1;
			}

			
			if (nextd < 1) {
				acum = acum + 1;
				nextd = 1;
				
			}
			if (level >= 39 && temp <= nextd) {
				nextd += (System.Math.Floor(temp*0.14));
				
			}

			nextdamage.text= "+"+NumberToString.instance.Convert(nextd)+" DMG";

			if(showAnimation){
				GameObject lvlUpAnim= Instantiate(levelUpAnimation);
				lvlUpAnim.transform.position=levelUpAnimation.transform.position;
				lvlUpAnim.SetActive(true);

				GameObject flashLVLUpAnim= Instantiate(LVLUpFlash);
				flashLVLUpAnim.transform.parent=LVLUpFlash.transform.parent;
				flashLVLUpAnim.transform.position=LVLUpFlash.transform.position;
				flashLVLUpAnim.transform.localScale=LVLUpFlash.transform.localScale;
				flashLVLUpAnim.SetActive(true);


				if(PandaCloneShooter.instance.panda.activeInHierarchy){
					GameObject lvlUpAnim2= Instantiate(levelUpAnimation);
					lvlUpAnim2.transform.position= new Vector2(PandaCloneShooter.instance.panda.transform.position.x - .15f,levelUpAnimation.transform.position.y);
					lvlUpAnim2.SetActive(true);
				}


				lvlUpSound.Play();
			}
			checkPrestige();

			JuicePrefs.SetInt ("GM_level", level);
			JuicePrefs.SetDouble ("GM_nextd", nextd);
			JuicePrefs.SetDouble ("GM_damage", damage);

			JuicePrefs.SetTimeStamp();
		}
	}

	public void IncreaseDamage(){

		if (GoldSystemController.instance.GetGold() >= damagecost) {
			GoldSystemController.instance.SubstractGoldInmediate(damagecost);


			damagecost=PandaMath.GetUpgradeCost(level, PandaMath.PandaDamageBaseCost+PandaMath.IncreasedEfectiveness(level)*.75);
			damage += nextd;
			
			level++;
			charleveltext.text = LanguageManager.Instance.GetTextValue("Game.Levelabb")+": "+ level;
			nextdamageprice.text = NumberToString.instance.Convert(damagecost);
			double temp =nextd;
			nextd=PandaMath.GetUpgradeDamage(level, PandaMath.PandaDamageBase*3/(1+level/1000))-damage;

			if(level >= 39 && nextd < 11){
				nextd =11;
			}
			if(level < 39){
				nextd = 10;
			}
			if(level < 37){
				nextd = 9;
			}
			if(level <35){
				nextd = 8;
			}
			if(level <32){
				nextd = 7;
			}
			if(level <28){
				nextd = 6;
			}
			if(level <25){
				nextd = 5;
			}
			if(level <21){
				nextd = 4;
			}
			if(level <17){
				nextd = 3;
			}
			if(level <12){
				nextd = 2;
			}
			if(level <7){
				nextd = 1;
			}

			
			if (nextd < 1) {
				acum = acum + 1;
				nextd = 1;
				
			}
			if (level >= 39 && temp <= nextd) {
				nextd += (System.Math.Floor(temp*0.14));
				
			}

			nextdamage.text= "+"+NumberToString.instance.Convert(nextd)+" DMG";

			JuicePrefs.SetInt ("GM_level", level);
			JuicePrefs.SetDouble ("GM_nextd", nextd);
			JuicePrefs.SetDouble ("GM_damage", damage);
		}
	}

	IEnumerator ActivatePlus10(){
		plus10active=true;
		plus10.SetActive(true);

		while(plus10sec > 0){
			plus10sec-=0.5f;
			yield return new WaitForSeconds(0.5f);
		}
		plus10active=false;
		plus10.SetActive(false);
	}

	IEnumerator ActivatePlus100(){
		plus100active=true;
		plus100.SetActive(true);
		
		while(plus100sec > 0){
			plus100sec-=0.5f;
			yield return new WaitForSeconds(0.5f);
		}
		plus100active=false;
		plus100.SetActive(false);
	}

	public void Increase10(){
		StartCoroutine(IncreaseDelayed(10));
	}

	public void Increase100(){
		StartCoroutine(IncreaseDelayed(100));
	}

	public IEnumerator IncreaseDelayed(int amount){
	
		IncreaseDamage(true);
		yield return new WaitForSeconds(0.0001f);
		for (int i = 0; i < amount-1; i++) {
			IncreaseDamage();
		}
		checkPrestige();
	}

	public void ActivateBoss(){

		if(MonsterC.mType > MonstersController.TypeOfMonster.Normal){
			DeactivateBoss();
			return;
		}

		BossTimer.SetActive(true);
		secondsLeftToKillBoss = secondsToKillBoss + SkinBonusController.instance.bossTimeModifier;
		MonsterC.onBoss = true;
		if (MonsterC.level % 5 == 0) {
			MonsterC.mType=MonstersController.TypeOfMonster.Boss;
		}else{
			MonsterC.mType=MonstersController.TypeOfMonster.MiniBoss;
		}
		ResetMonsterNoBonus ();

	}

	public void DeactivateBoss(){

		BossTimer.SetActive(false);
		MonsterC.mType=MonstersController.TypeOfMonster.Normal;
		ResetMonsterNoBonus ();
	}

	private void Transition(){
		StartCoroutine(ResetTransition());
	}
			
	private IEnumerator ResetTransition(){

		worlTransitioner.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		BackgroundChanger.instance.ChangeNext();
		worldTransitionerImage.sprite = BackgroundChanger.instance.getPreview();
		worlTransitioner.SetBool("transition",true);

		yield return new WaitForSeconds (1f);
		
		worlTransitioner.SetBool("transition",false);	
	}

	private IEnumerator AutoTap(int tps){

		float timeinit = Time.unscaledTime;

		while(Time.unscaledTime-timeinit<30){
			float taptime = Time.unscaledTime;
			while(Time.unscaledTime-taptime<(1.0f/tps)){

				yield return new WaitForEndOfFrame();

			}
			if(isautotap){
				tap=true;
			}
		}
		// Only the last run still going clears the flag.
		autotapruns--;
		if(autotapruns == 0){
			isautotap=false;
		}

	}

	public void StartAutoTap(int tps){

		if(MagicBeanSystemController.instance.GetTotalBeans() >= 100){
			MagicBeanSystemController.instance.AddBeans(-100);
			if(SkinBonusController.instance.magicCoconut){
				tps += 20;
			}
			autotapruns++;
			StartCoroutine (AutoTap(tps));
			isautotap=true;
		}else{
			buyBeansPrompt.SetActive(true);
		}
	}


	public void StartDeathStrike(){
		
		if(MagicBeanSystemController.instance.GetTotalBeans() >= 100){
			// A monster already killed waits for its reset; it can't die again.
			if(MonsterC.isDead){
				return;
			}
			MagicBeanSystemController.instance.AddBeans(-100);
			AchievementsController.instance.UpdateKills ();
			//aqui comienza
			MonsterC.Die ();
			MonsterC.isDead = true;
			
			
			if (MonsterC.onBoss  && MonsterC.mType > MonstersController.TypeOfMonster.Normal) {
				BossButton.SetActive (false);
				BossTimer.SetActive (false);
				
				
				gold=PandaMath.DecreasedEfectiveness(MonsterC.level)*System.Math.Floor(PandaMath.GetFibonacciForLevel(MonsterC.level,1,1,1,1)*PandaMath.GetGoldBonus(true,false));
				gold=gold*PandaMath.GetGoldAllBonus();		
				gold=gold* PandaMath.GetGoldMonstereBonus();

				if(MonsterC.mType > MonstersController.TypeOfMonster.MiniBoss){
					gold=gold*PandaMath.GetGoldBossBonus();
					Transition();
					Invoke ("ResetMonster",2.05f);
					if(MonsterC.level >= 50 && MonsterC.mType==MonstersController.TypeOfMonster.Boss){
						MagicFlowerSystemController.instance.AddFlowers(1);
					}
				}else{
					Invoke ("ResetMonster", 0.33f);
				}
				CoinSystemController.instance.SplitInCoins(gold+gold*SkinBonusController.instance.goldDropModifier/100,5);
			} else {
				gold=System.Math.Floor(PandaMath.GetFibonacciForLevel(MonsterC.level,1,1,0.98,0.95)*PandaMath.GetGoldBonus(false,MonsterC.mType == MonstersController.TypeOfMonster.Cage));
				gold=gold*PandaMath.GetGoldAllBonus();
				if(MonsterC.mType == MonstersController.TypeOfMonster.Cage){
					AchievementsController.instance.UpdateCages();
					gold=gold*PandaMath.GetGoldCageBonus();
					CoinSystemController.instance.SplitInCoins(gold+gold*SkinBonusController.instance.goldDropModifier/100,10);

				}else{
					CoinSystemController.instance.SplitInCoins(gold+gold*SkinBonusController.instance.goldDropModifier/100,5);
				}
				
				Invoke ("ResetMonster", 0.33f);
			}
		}else{
			buyBeansPrompt.SetActive(true);
		}
	}

	public void GoldMountain(){
		if(MagicBeanSystemController.instance.GetTotalBeans() >= 100){
			MagicBeanSystemController.instance.AddBeans(-100);
			gold=System.Math.Floor(PandaMath.GetFibonacciForLevel(MonsterC.level,1,1,1,1)*PandaMath.GetGoldBonus(false,false));
			if(gold<1){
				gold=1;
			}
			gold*=100;
			if(SkinBonusController.instance.goldMountain){
				gold*=3;
			}
			CoinSystemController.instance.SplitInCoins(gold,new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y+1,0),15);
		}else{
			buyBeansPrompt.SetActive(true);
		}
	}

	void OnApplicationPause(bool isPaused)
	{
	}

	public void showad(){
		if(Heyzap.HZIncentivizedAd.IsAvailable()){
			Heyzap.HZIncentivizedAd.Show();
		}
	}

	public void showwall(){
	}

	#region Tapjoy Offerwall Callbacks

	// Offerwall related events
	void OfferwallInitSuccessEvent()
	{
		Debug.Log("offer wall init");
	}
	
	
	void OfferwallInitFailEvent(string desc)
	{
		Debug.Log("offer wall fail init");
	}
	
	
	void OfferwallOpenedEvent()
	{
		Debug.Log("offer wall open");
	}
	
	
	void OfferwallShowFailEvent(string desc)
	{
		Debug.Log("offer wall open fail");
	}
	
	
	void OfferwallAdCreditedEvent(Dictionary<string,object> dict)
	{
		Debug.Log( "I got OfferwallAdCreditedEvent, current credits = " + dict["credits"] + "totalCredits = " + dict["totalCredits"] );


		int beans = ( int.Parse (dict ["credits"].ToString ()) );
		MagicBeanSystemController.instance.AddBeans (beans);
	}


	void GetOfferwallCreditsFailEvent(string desc)
	{
		Debug.Log("offer wall fail credits");

	}


	void OfferwallClosedEvent()
	{
		Debug.Log("offer wall closed");
	}
	#endregion

	#endregion
	public void ShareOnFB(){
		if(JuicePrefs.GetInt("FB_Ssharedone",0) == 1){
			NotificationController.instance.SetNotification("Facebook Share already claimed, try again tomorrow");
			NotificationController.instance.Show();
			return;
		}


		if (FacebookManager.instance.isInit) {
			if (FB.IsLoggedIn) {
				FacebookManager.instance.FBShare(ShareCallback);
			}
			else {
				FacebookManager.instance.Login(LoginShareCallback);
			}
		} else {
			FacebookManager.instance.CallFBInit();
		}
	}

	void LoginShareCallback(FBResult result){
		if (string.IsNullOrEmpty(result.Error)) {
			FacebookManager.instance.FBShare(ShareCallback);
			}
	}
	
	void ShareCallback(FBResult result){
		if (string.IsNullOrEmpty(result.Error)) {
			if(result.Text == "{\"cancelled\":true}"){
				Debug.LogWarning ("FB Sharing was cancelled.");
				return;
			}
			MagicBeanSystemController.instance.AddBeans(25);
			JuicePrefs.SetInt("FB_Ssharedone",1);
			facebookShareButton.SetActive(false);
		}
	}

	public void openLeaderBoard(){
		SocialFeatureManager.current.ShowLeaderBoard ();
	}
	
	public void openAchievements(){
		SocialFeatureManager.current.ShowAchievementsUI ();
	}

	public void openRating(){
		#if UNITY_ANDROID
		Application.OpenURL("market://details?id=com.example.pandasfury");
		#else
		Application.OpenURL("itms-apps://itunes.apple.com/app/id000000000");
		#endif
	}

	public void openPrestigePrompt(){

		double helperlvlbonus =(HelpersController.instance.getHelpersTotalLvls()/200.0);
		if(helperlvlbonus>0){
			prestigeHelperLvlBonus.text = ((int)helperlvlbonus).ToString();
		}else{
			helperlvlbonus = 0;
			prestigeHelperLvlBonus.text = ((int)helperlvlbonus).ToString();

		}

		double stagebonus =((MonsterC.level-50)/15);

		if(stagebonus>0){
			prestigeStageBonus.text=((int)stagebonus).ToString();
		}else{
			stagebonus = 0;
			prestigeStageBonus.text=((int)stagebonus).ToString();
		}
		double fullteambonus = 0;

		if(HelpersController.instance.isCompleteTeamUnlocked()){
			fullteambonus = (helperlvlbonus+stagebonus)*2;
			prestigeFullTeamBonus.text=((int)fullteambonus).ToString();
		}else{
			fullteambonus = 0;
			prestigeFullTeamBonus.text=((int)fullteambonus).ToString();
		}
		double totalbonus = helperlvlbonus + stagebonus + fullteambonus;
		prestigeTotalBonus.text=((int)totalbonus).ToString();
		prestigeTotalFlowerBonus = (int)totalbonus;
		prestigePrompt.SetActive(true);
	}

	public void acceptPrestige(bool isAccepted){
		if (isAccepted == true) {
			level=1;
			damage=1;

			ResetMonsterPrestige();

			prestigeButton.enabled = false;
			InfoBarController.deactivateButton = true;


			damagecost=PandaMath.GetUpgradeCost(level, PandaMath.PandaDamageBaseCost+PandaMath.IncreasedEfectiveness(level)*.75);
			charleveltext.text = LanguageManager.Instance.GetTextValue("Game.Levelabb")+": "+ level;
			nextdamageprice.text = NumberToString.instance.Convert(damagecost);
			nextd=PandaMath.GetUpgradeDamage(level, PandaMath.PandaDamageBase*3/(1+level/1000))-damage;
			plus10active=false;
			plus100active=false;
			HelperClass.doReset=true;

			SkillsManager.instance.resetSkillPrices();

			CoinSystemController.instance.DisableAllCoins();
			
			JuicePrefs.SetInt ("GM_level", level);
			JuicePrefs.SetDouble ("GM_nextd", nextd);
			JuicePrefs.SetDouble ("GM_damage", damage);
			JuicePrefs.SetTimeStamp ();

			GoldSystemController.instance.SubstractGoldInmediate(GoldSystemController.instance.GetGold());
		
			StatisticsController.instance.addStat("prestige",1);
			JuicePrefs.SetInt("prestiges",JuicePrefs.GetInt("prestiges",0)+1);
			MagicFlowerSystemController.instance.AddFlowers(prestigeTotalFlowerBonus);
		}
		prestigePrompt.SetActive(false);
	}

	public void getBonuses(){

		SkinBonusController.instance.setModifiers ();
        
	}

}
