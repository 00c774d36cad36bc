/*
 * Runs one arena session: it finds or spawns the hero, sends timed waves of zombies and bosses
 * from spawn points chosen by the player's position, and drops weapon, coin and life pickups.
 * Kills come back through EnemyDie, which raises the stage and schedules the next wave once the
 * wave's counted enemies reach zero. Per-run totals in records feed both the objective tasks of
 * the saved task level and the game-over stats. Coin gains are credited to the saved gold balance
 * at each stage end and at game over. Pause and game over both freeze time and swap the UI event
 * mask and on-screen controls.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameLogic : MonoBehaviour
{
	public float scoreBonus = 1;
	public bool testMode = false;
	
	/// <summary>
	/// 0 picks spawn groups by quadrant around centerT; any other value uses only groups 1 and 2,
	/// split by z.
	/// </summary>
	public int levelType = 0;
	public PlayerController pc;
	public GameObject[] playerPrefabs;
	public Transform spawnT;
	
	public GameObject golemObj;
	public GameObject necroObj;
	
	/// <summary>
	/// Stage counter starting at 1; it indexes the enemy-count and zombie-mix tables (both clamped)
	/// and selects the boss chances.
	/// </summary>
	private int currentLevel = 1;

	private float xMax = 0;
	private float xMin = 0;
	private float zMax = 0;
	private float zMin = 0;
	
	public Transform topT;//z+
	public Transform downT;//z-
	public Transform rightT;//x-
	public Transform leftT;//x+
	
	public Transform centerT;//center
	public Transform[] weaponT;//weapon location
	private int enemyCount;
	private Vector3 centerPos;

	public Transform spawnGroup1;
	public Transform spawnGroup2;
	public Transform spawnGroup3;
	public Transform spawnGroup4;
	
	private Transform[] spawnPoints1;
	private Transform[] spawnPoints2;
	private Transform[] spawnPoints3;
	private Transform[] spawnPoints4;
	
	public GameObject[] zombiePrefabs;
	public GameObject bossPrefab;
	
	/// <summary>
	/// Enemy count per stage, indexed by currentLevel; index 0 is never read because the lookup
	/// clamps to at least 1, and stages past 12 reuse 41.
	/// </summary>
	private int[] numberOfEnemyForLevel = new int[]{ 0, 5, 10, 15, 20, 15, 23, 26, 29, 32, 35, 38, 41 };

	private float[,] eType1 = new float[,] {{ 00, 00, 00, 00, 00}, //level 0
											{0.8F,0.2F, 00, 00, 00}, //level 1
											{0.7F,0.3F, 00, 00, 00}, //level 2
											{0.55F,0.4F,0.05F, 00, 00}, //level 3
											{0.55F,0.4F, 00,0.05F, 00}, //level 4
											{0.25F,0.25F,0.5F, 00, 00},
											{0.34F,0.33F,0.33F, 00, 00},
											{0.1F,0.1F,0.2F,0.5F, 00},
											{0.25F,0.25F,0.25f,0.25F, 00},
											{0.2F,0.2F,0.2F,0.2F,0.2F}};
											
	/// <summary>
	/// Per-stage spawn weights: the row is the stage (clamped to 1..9), the column is the
	/// zombiePrefabs index, and each used row sums to 1 so the running sums form a cumulative
	/// distribution.
	/// </summary>
	private float[,] eType = new float[,] {   
											{ 00, 00, 00, 00, 00}, //level 0
                                            {0.7f, 00, 00, 0.3f, 00}, //level 1    
											{0.5f, 0.4f, 0f, 0f, 0.1f}, //level 2
											{0.3f, 0f, 0.4f, 0.25f, 0.05f}, //level 3
											{0f, 0.4f, 0.3f, 0.1f, 0.2f}, //level 4
											{0.5f, 0.2f, 0.1f, 0.2f, 0f},//level 5
                                            {0.4f, 0.4f, 0, 0.2f, 0}, // level 6
											{0.4f, 0.4f, 0, 0f, 0.2f}, // level 7
                                            {0.3f, 0f, 0.5f, 0.1f, 0.1f}, // level 8
											{0.1f, 0.3f, 0.4f, 0.1f, 0.1f},}; // level 9

	public enum WeaponType{
		sword = 0,
		blade,
		dagger,
		staff,
		bow,
		axe		
	}
	
	public WeaponType defaultWeapon;

	public UICamera uCam;
	public UIButtonTween pauseTween;
	public UILabel joystickLabel;
	
	public GameObject pauseButton;
	public GameObject returnButton;
	
	public UIRepeatProgressBar lifeBar;
	public Transform[] lifeBarPos;
	public GameObject lifeFly;
	
	public UIRepeatProgressBar coinBar;
	public UILabel coinLabel;
	public Transform coinLabelPos;
	public GameObject coinFly;
	public AudioClip coinClip;
	
	public UILabel coinAdd;
	public UIButtonTween coinTween;
	public UIButtonTween lifeTween;
	
	public UITweener objectiveTween;
	public GameObject objectiveToPause;
	public GameObject objectiveToGameOver;
	
	public UIGrid objectiveGrid;
	public UIButtonTween[] objectiveNotificationTweens;
	public UILabel[] objectiveNotificationLabels;
	public GameObject[] objectiveCheckmarks;
	public UILabel[] objectiveLabels;
	public UILabel[] objectivePendingLabels;
	public UISprite objectiveProgress;
	public UILabel objectiveCurrentLabel;
	public UILabel objectiveNextLabel;
	
	public UILabel levelLabel;
	public UILabel hudScoreLabel;
	public UILabel highscoreLabel;

	/// <summary>
	/// Per-run totals indexed by (int)Task.Type; InitTask allocates them only outside testMode, so
	/// the code reading them checks testMode first.
	/// </summary>
	private int[] records;
	private int taskLevel = 0;
	private Task[] tasks;
	
	public UILabel scoreLabel;
	public UILabel killsLabel;
	public UILabel bossLabel;
	public UILabel coinsLabel;
	public UILabel comboLabel;
	public UILabel waveLabel;
	
	public GameObject newRecordObj;
	
	public TSD1Controller tsd;
	public GameObject sliceControl;
	public GameObject sliceTrail;
	
	public GameObject tortureMark;
	public GameObject tortureText;
	
	
	private int streak = 0;
	public UILabel streak1Label;
	public UILabel streak2Label;
	public Animation streakAnim;
	public GameObject streakCancelObj;
	
	//item
	public bool itemDaggerOn;
	public bool itemAxeOn;
	public bool itemBladeOn;
	public bool itemBowOn;
	public bool itemStaffOn;
	
	public bool movementBoost;
	public bool daggerBoost;
	public bool lifeBoost;
	public bool golemBoost;
	public bool necroBoost;
	
	/// <summary>
	/// Index 0..4 turns on one boost; 1 also makes the dagger the default weapon, and any other
	/// value is ignored.
	/// </summary>
	public void AddBoost(int i){
		switch(i){
		case 0: movementBoost = true; print("movement");break;
		case 1: daggerBoost = true; defaultWeapon = WeaponType.dagger;print("dagger");break;
		case 2: lifeBoost = true;print("life");break;
		case 3: golemBoost = true;print("golem");break;
		case 4: necroBoost = true;print("necro");break;
		
		}
	}
	
	public Transform itemDaggerPrefab;
	public Transform itemAxePrefab;
	public Transform itemBladePrefab;
	public Transform itemBowPrefab;
	public Transform itemStaffPrefab;
	public Transform itemCoinPrefab;
	public Transform itemLifePrefab;
	
	/// <summary>
	/// Part of the TotalGold record already credited to the saved balance, so each credit adds only
	/// the difference.
	/// </summary>
	private int goldCache = 0;
	
	void Awake ()
	{	
		
		// Reuses a hero already in the scene; otherwise it instantiates the prefab at the saved
		// SelectedPlayer index at spawnT.
		GameObject heroObject = GameObject.FindWithTag("Hero");
		if(!heroObject){
			heroObject = Instantiate(playerPrefabs[PlayerPrefs.GetInt("SelectedPlayer")],spawnT.position, spawnT.rotation) as GameObject;				
		}
		pc = heroObject.GetComponent<PlayerController>();	
		pc.gameLogic = this;
		
		centerPos = centerT.position;
		
		// The left/right markers are mirrored on x (left is x+), so leftT gives xMax and rightT
		// gives xMin; topT gives zMax.
		xMax = leftT.position.x;
		xMin = rightT.position.x;
		zMax = topT.position.z;
		zMin = downT.position.z;
		
		// Each spawn group needs at least ten children; the first ten become its spawn points,
		// later picked by a random index 0–9.
		spawnPoints1 = new Transform[10];
		spawnPoints2 = new Transform[10];
		spawnPoints3 = new Transform[10];
		spawnPoints4 = new Transform[10];
		
		for(int i = 0; i < 10; i++){
			spawnPoints1[i] = spawnGroup1.GetChild(i);
			spawnPoints2[i] = spawnGroup2.GetChild(i);
			spawnPoints3[i] = spawnGroup3.GetChild(i);
			spawnPoints4[i] = spawnGroup4.GetChild(i);
		}
		
		// InitTask must run before ReportTask because it allocates records; the first wave starts
		// 3 seconds later.
		InitTask();
		Invoke("SpawnNextLevel",3);
		
		
		// Counts the opening stage so BestStage ends equal to the number of stages reached.
		ReportTask(Task.Type.BestStage,1);
		hudScoreLabel.text = string.Format("{0:n0}",0);
		highscoreLabel.text = string.Format("best : {0:n0}",PlayerPrefs.GetInt("Highscore"));
		streak1Label.text = string.Empty;
		streak2Label.text = string.Empty;
		
		// Base position of the coin label; AddCoinRoutine shifts it right as the total grows. The
		// bar starts at coinBarValue.
		coinLabelPos.localPosition = new Vector3(55,-90,0);
		coinLabel.text = "0";
		coinBar.SetValueCurrent(coinBarValue);
		
		
		// A saved weapon level above 0 sets damage to 0.8 + 0.2 per level (level 1 gives 1.0,
		// level 3 gives 1.4); weapons 1–5 are also enabled as pickups, while weapon 0 only gets
		// the damage.
		int w0 = PlayerPrefs.GetInt("weapon0level");
		if(w0 > 0){
			pc.weapon0damage = 0.8f + w0 * 0.2f;
		}
		
		int w1 = PlayerPrefs.GetInt("weapon1level");
		if(w1 > 0){
			pc.weapon1damage = 0.8f + w1 * 0.2f;
			itemDaggerOn = true;
		}else{
			itemDaggerOn = false;
		}
		int w2 = PlayerPrefs.GetInt("weapon2level");
		if(w2 > 0){
			pc.weapon2damage = 0.8f + w2 * 0.2f;
			itemBowOn = true;
		}else{
			itemBowOn = false;
		}
		int w3 = PlayerPrefs.GetInt("weapon3level");
		if(w3 > 0){
			pc.weapon3damage = 0.8f + w3 * 0.2f;
			itemAxeOn = true;
		}else{
			itemAxeOn = false;
		}
		int w4 = PlayerPrefs.GetInt("weapon4level");
		if(w4 > 0){
			pc.weapon4damage = 0.8f + w4 * 0.2f;
			itemStaffOn = true;
		}else{
			itemStaffOn = false;
		}
		int w5 = PlayerPrefs.GetInt("weapon5level");
		if(w5 > 0){
			pc.weapon5damage = 0.8f + w5 * 0.2f;
			itemBladeOn = true;
		}else{
			itemBladeOn = false;
		}
		
	}
	
	
	void Start(){		
		
		StartCoroutine(SpawnWeaponRoutine());
		
		if(!AllData.proVersion) {
		Chartboost.CBBinding.showInterstitial(null);
		}
		
	}
	
	IEnumerator SpawnWeaponRoutine(){
		// WaitForSeconds runs on scaled time, so drops stop while timeScale is 0; the first drop
		// comes after 8 seconds, then one every 30.
		yield return new WaitForSeconds(8f);
		
		while(true){
			SpawnWeapon();
			yield return new WaitForSeconds(30);
		}
	}
	
	
	/// <summary>
	/// Keeps a point inside the arena bounds read in Awake, with height held between 0.1 and 100.
	/// </summary>
	public Vector3 ClampMapPos(Vector3 p){
		return new Vector3(Mathf.Clamp(p.x,xMin,xMax),Mathf.Clamp(p.y,0.1f,100),Mathf.Clamp(p.z,zMin,zMax));
	}
	
	/// <summary>
	/// Loads the tasks of the saved task level, fills the objective labels and marks tasks that are
	/// already complete.
	/// </summary>
	private void InitTask(){
		if(testMode){return;}
		int l = Enum.GetNames(typeof(Task.Type)).Length;
		records = new int[l];
		
		taskLevel = PlayerPrefs.GetInt("TaskLevel");
		
		tasks = SharedData.taskForLevel[taskLevel].tasks;
		
		// The multiplier grows by 0.25 per task level, so task level 2 shows x1.5.
		objectiveCurrentLabel.text = string.Format("x{0:f1}",GetMultiplier());
		
		// On the last task level there is no next level, so the next label repeats the current
		// multiplier.
		if(taskLevel+1 == SharedData.taskForLevel.Length){
			objectiveNextLabel.text = string.Format("x{0:f1}",GetMultiplier());
		}else{
			objectiveNextLabel.text = string.Format("x{0:f1}",GetMultiplier(taskLevel+1));
		}
		
		for(int i = 0; i < tasks.Length;i++){
			Task t = tasks[i];			
			// Each task already complete adds a third to the progress fill and shows its
			// checkmark.
			if(t.GetProgress() == 1){
				objectiveProgress.fillAmount += 0.3333333f;
				objectiveCheckmarks[i].active = true;
				objectivePendingLabels[i].text = Localization.Localize("Done");
			}else{
				objectivePendingLabels[i].text = string.Format(Localization.Localize("{0} to go"),(t.num));
			}
			objectiveLabels[i].text = string.Format(Localization.Localize(t.type.ToString()),t.num);	
			objectiveNotificationLabels[i].text = string.Format(Localization.Localize(t.type.ToString()),t.num);		
		}
		
	}
	
	public float GetMultiplier(){
		return taskLevel * 0.25f + 1;
	}
	
	public float GetMultiplier(int l){
		return l * 0.25f + 1;
	}
	
	public int GetCoinsForStage(){
		return currentLevel * 5 + 20;
	}
	
	/// <summary>
	/// Adds v to the running total for that task type and checks it against the tasks; BestScore
	/// totals also update the HUD score.
	/// </summary>
	public void ReportTask(Task.Type t,int v){
		if(testMode){return;}
		records[(int)t] += v;
		CheckTask(t,records[(int)t]);
		if(t == Task.Type.BestScore){
			hudScoreLabel.text = string.Format("{0:n0}",records[(int)t]);
		}
	}
	
	/// <summary>
	/// Marks tasks of type t complete when the running value v meets them, then checks whether
	/// every task is complete.
	/// </summary>
	private void CheckTask(Task.Type t,int v){	
		bool canLevelUp = true;
		for(int i = 0; i < tasks.Length;i++){
			Task task = tasks[i];			
			if(task.type == t && task.GetProgress() == 0){
				// A nonzero target is met when v reaches it; a target of 0 is met only while v is
				// still 0.
				if((v >= task.num && task.num != 0) || (task.num == 0 && v == 0)){
					task.SetProgress(1);
					// Completion is saved per task level and task index, so it survives later
					// sessions.
					PlayerPrefs.SetFloat(string.Format("Level{0}Task{1}",taskLevel,i),1);
					ShowNotification(i);
					objectivePendingLabels[i].text = Localization.Localize("Done");
				}else{
					objectivePendingLabels[i].text = string.Format(Localization.Localize("{0} to go"),(task.num - v));
				}
			}
			if(task.GetProgress() == 0){
				canLevelUp = false;
			}
		}
		
		// Only the saved TaskLevel is raised; taskLevel stays the same for this run and the new
		// tasks load on the next InitTask.
		if(canLevelUp && taskLevel < SharedData.taskForLevel.Length - 1){
			PlayerPrefs.SetInt("TaskLevel",taskLevel+1);
			Debug.Log("Upgrade to : " + (taskLevel+1));
		}
	}
	
	private void ShowNotification(int i){
		objectiveNotificationTweens[i].Play(true);
		objectiveCheckmarks[i].active = true;
		objectiveProgress.fillAmount += 0.3333333f;
		objectiveGrid.Reposition();
	}
	
	/// <summary>
	/// Shows the coin popup, flies a coin icon to the counter for one second, then adds the coins
	/// and updates the label, bar and sound.
	/// </summary>
	public System.Collections.IEnumerator AddCoinRoutine(int coin){
		DoCoinHUD(coin);
		
		GameObject fly = Instantiate(coinFly) as GameObject;
		fly.transform.parent = coinAdd.transform.parent;
		fly.transform.localScale = Vector3.one;
		fly.transform.localPosition = new Vector3(0,50,0);		
		iTween.MoveTo(fly,iTween.Hash("position",coinLabelPos.position,"time",1,"easetype",iTween.EaseType.easeInCubic));
		
		yield return new WaitForSeconds(1f);
		
		ReportTask(Task.Type.TotalGold,coin);
		
		if(!testMode){
		// Outside testMode the label shows the run total instead of just this pickup.
		coin = records[(int)Task.Type.TotalGold];
		}
		
		// The label moves 8 units right per 200 coins, up to 9 steps; 450 coins gives offset 2 and
		// x = 71.
		int offset = Mathf.Clamp(coin / 200,0,9); 
		coinLabelPos.localPosition = new Vector3(55 + offset * 8,-90,0);
		coinLabel.text = coin.ToString();
		coinBar.SetValueCurrent(coin + coinBarValue);
		
		
		AudioSource.PlayClipAtPoint(coinClip,pc.transform.position);
	}
	
	/// <summary>
	/// The life icon flies to a bar marker chosen by current life: life 50 gives (50+1)/20 = 2, and
	/// 98 or more gives 4, so lifeBarPos needs five entries.
	/// </summary>
	public System.Collections.IEnumerator AddLifeRoutine(int add){
		DoLifeHUD(add);
		
		int life = pc.GetCurrentLife();		
		int index = (Mathf.Clamp(life,0,98) + 1)/20;
		
		GameObject fly = Instantiate(lifeFly) as GameObject;
		fly.transform.parent = coinAdd.transform.parent;
		fly.transform.localScale = Vector3.one;
		fly.transform.localPosition = new Vector3(0,50,0);		
		iTween.MoveTo(fly,iTween.Hash("position",lifeBarPos[index].position,"time",1,"easetype",iTween.EaseType.easeInCubic));
		
		yield return new WaitForSeconds(1f);
		
		// Reads life again after the wait instead of reusing the earlier value, then clamps the
		// sum to 0..maxLife.
		life = pc.GetCurrentLife();
		life = Mathf.Clamp(life + add,0,pc.maxLife);
		pc.SetCurrentLife(life);
		lifeBar.SetValueCurrent(life);
		
	}
	
	public void UpdateLifeBar(int life){
		lifeBar.SetValueCurrent(life);
	}
	
    /// <summary>
    /// With levelType 0, x ≥ center picks group 1 (z ≥ center) or 2; x &lt; center picks group 4 (z
    /// ≥ center) or 3.
    /// </summary>
    private Transform[] GetSpawnPoint(Vector3 playerPos) {
		
		if(levelType == 0){
        if (playerPos.x >= centerPos.x) {
            if (playerPos.z >= centerPos.z) {
                return spawnPoints1;
            } else {
                return spawnPoints2;
            }
        } else {
            if (playerPos.z >= centerPos.z) {
                return spawnPoints4;
            } else {
                return spawnPoints3;
            }
        }
		}else{
			if (playerPos.z >= centerPos.z) {
                return spawnPoints2;
            } else {
                return spawnPoints1;
            }	
		}
    }
	
	private const int coinBarValue = 200;
	
	public void DoCoinHUD(int value){
		coinAdd.text = string.Format("+ {0} " + Localization.Localize("coins"),value);
		coinTween.Play(true);
	}
	public void DoLifeHUD(int value){
		// Segments are computed only for the log; the tween plays the same for any value.
		int add = value / 20; // 20 life = 1 segment
		print(add);
		lifeTween.Play(true);
	}
	
	/// <summary>
	/// When the count reaches zero the stage advances and the next wave spawns 3 seconds later.
	/// </summary>
	public void EnemyDie() {
        
        enemyCount--;
        if (enemyCount <= 0) {
            LevelUp();
            Invoke("SpawnNextLevel",3);
        }
    }
	
	/// <summary>
	/// Each weapon location rolls separately, so a drop may place several weapons or none.
	/// </summary>
	private void SpawnWeapon(){
		foreach(Transform wt in weaponT){
			
			Transform wPrefab = GetSpawnWeapon();
			if(wPrefab != null){
			PoolManager.Pools["Items"].Spawn(wPrefab,wt.position,Quaternion.identity);
			}
		}
	}
	
	public void SpawnItem(Vector3 pos,bool isBoss){
		Transform iPrefab = GetSpawnItem();
		if(iPrefab != null){
		PoolManager.Pools["Items"].Spawn(iPrefab,pos,Quaternion.identity);
		}
	}
	
	/// <summary>
	/// 60% coin, 5% life, otherwise nothing.
	/// </summary>
	private Transform GetSpawnItem(){
		float r = UnityEngine.Random.value;
		
		if(r <= 0.6f){
			return itemCoinPrefab;
		}else if(r <= 0.65f){
			return itemLifePrefab;
		}
		return null;
	}
	
	/// <summary>
	/// Each weapon gets a 12.5% band (thresholds 0.125, 0.25, 0.375, 0.5, 0.625); a roll above
	/// 0.625 or a locked weapon drops nothing.
	/// </summary>
	private Transform GetSpawnWeapon(){
		float r = UnityEngine.Random.value;		
		float rate = 4;
		
		if(r <= 0.5f/rate){
			if(itemDaggerOn){//dagger
				return itemDaggerPrefab;
			}
		}else if(r <= 1f/rate){
			if(itemAxeOn){//axe
				return itemAxePrefab;
			}			
		}else if(r <= 1.5f/rate){
			if(itemBladeOn){//blade
				return itemBladePrefab;
			}
		}else if(r <= 2f/rate){
			if(itemBowOn){//bow
				return itemBowPrefab;
			}
		}else if(r <= 2.5f/rate){
			if(itemStaffOn){//staff
				return itemStaffPrefab;
			}
		}
		return null;//sword
	}
	
	/// <summary>
	/// Counts the stage, saves a higher score, and credits the gold earned since the last credit.
	/// </summary>
	private void LevelUp() {
		currentLevel ++;
		levelLabel.text = "STAGE " + currentLevel.ToString();
		ReportTask(Task.Type.BestStage,1);
		
		print("Level up to :" + currentLevel);
		
		if(testMode){return;}
		if(records[(int)Task.Type.BestScore] > PlayerPrefs.GetInt("Highscore")){
			PlayerPrefs.SetInt("Highscore",records[(int)Task.Type.BestScore]);
		}
		
		// Example: a TotalGold of 120 with 80 already credited adds 40, and the cache becomes 120.
		Unibiller.CreditBalance("gold",(decimal)(records[(int)Task.Type.TotalGold] - goldCache));
		goldCache = records[(int)Task.Type.TotalGold];
		
	}
	
    
    /// <summary>
    /// Plans one wave: optional bosses, up to ten enemies within 1.5 seconds, and the rest trickled
    /// in by TimedSpawn.
    /// </summary>
    private void SpawnNextLevel() {
        if(testMode){return;}
		print ("Spawn for level :" + currentLevel);
		
		int numberOfEnemy = GetNumberOfEnemy();
		int numberOfBoss = 0;
		
		// first boss
		if(UnityEngine.Random.value <= GetFirstBossPosibility()){
			Invoke("SpawnOneBoss",UnityEngine.Random.Range(0f,1.5f));
			// A first boss takes the place of five regular enemies.
			numberOfEnemy -= 5;
			numberOfBoss ++;
		}
		
		// sencond boss or mid boss
		if(UnityEngine.Random.value <= GetSecondBossPosibility()){
			Invoke("SpawnOneBoss",UnityEngine.Random.Range(1.5f,3f));
			numberOfBoss ++;
		}
		
		// Example: stage 7 has 26 enemies; with a first boss that leaves 21, so 10 come at once
		// and 11 through TimedSpawn.
		if(numberOfEnemy <= 10){ //spawn 10 first, random range 0-1.5s
			
			for (int i = 0; i < numberOfEnemy; i++) {
            Invoke("SpawnOneEnemy", UnityEngine.Random.Range(0f,1.5f));
        }
			
		}else{
			for(int i = 0; i < 10; i++){
				Invoke("SpawnOneEnemy",UnityEngine.Random.Range(0f,1.5f));
			}
			StartCoroutine("TimedSpawn",numberOfEnemy - 10);
			
		}
		 // The count includes bosses and enemies not yet spawned, so the wave ends only after all
		 // of them are counted down; in the stage 7 example that is 22.
		 enemyCount = numberOfEnemy + numberOfBoss;
		
		print("Will spawn enemy: " + enemyCount);
    }
	
	/// <summary>
	/// Every 3–5 seconds it spawns 1–3 enemies (the int Range excludes 4), never more than remain.
	/// </summary>
	System.Collections.IEnumerator TimedSpawn(int n){
		
		//n = remain enemy
		while(n > 0){
			yield return new WaitForSeconds(UnityEngine.Random.Range(3f,5f));
			
			//clamp 0 - 3 unit / wave
			int thisWave = Mathf.Clamp(UnityEngine.Random.Range(1,4),0,n);
			
			int i = 0;
			while(i < thisWave){
				Invoke("SpawnOneEnemy",UnityEngine.Random.Range(0f,0.5f));
				i++;
			}			
			n -= thisWave;
		}
	}
	
    /// <summary>
    /// Spawn points come from the group matching the player's position at spawn time, not when the
    /// wave was planned.
    /// </summary>
    private void SpawnOneEnemy() {
        Vector3 playerPos = pc.GetPosition();

			Transform spawnPoint = GetSpawnPoint(playerPos)[UnityEngine.Random.Range(0, 10)];
			Instantiate(GetZombiePrefab(), spawnPoint.position, spawnPoint.rotation);
	}
	
	private void SpawnOneBoss() {
        Vector3 playerPos = pc.GetPosition();
		Transform spawnPoint = GetSpawnPoint(playerPos)[UnityEngine.Random.Range(0, 10)];
		Instantiate(bossPrefab, spawnPoint.position, spawnPoint.rotation);
	}

    /// <summary>
    /// Stages beyond the table's last index use its last entry.
    /// </summary>
    private int GetNumberOfEnemy() {		
		return numberOfEnemyForLevel[
        Mathf.Clamp(currentLevel, 1, numberOfEnemyForLevel.GetUpperBound(0))];
    }

    /// <summary>
    /// Walks the running sums of the stage's row: at stage 1, r ≤ 0.7 gives prefab 0 and r up to
    /// 1.0 gives prefab 3, since columns 1 and 2 add nothing.
    /// </summary>
    private GameObject GetZombiePrefab() {
        float r = UnityEngine.Random.value;
		
		int l = Mathf.Clamp(currentLevel, 1, eType.GetUpperBound(0));			
		
        if (r <= eType[l,0]) {
            return zombiePrefabs[0];
		}else if (r <=  eType[l,0] + eType[l,1]){
            return zombiePrefabs[1];
        } else if (r <= eType[l,0] + eType[l,1] + eType[l,2]){
            return zombiePrefabs[2];
        } else if (r <= eType[l,0] + eType[l,1] + eType[l,2] + eType[l,3]){
            return zombiePrefabs[3];
        } else {
            return zombiePrefabs[4];
        }
    }

    /// <summary>
    /// Stages 1–4 never get a first boss, 6–9 have 30%, 11–14 have 50%, and every other stage (5,
    /// 10, 15 and on) always gets one.
    /// </summary>
    private float GetFirstBossPosibility() {
        float r = 1;
        
		switch (currentLevel) {
            case 1:
                r = 0;
                break;
            case 2:
                r = 0;
                break;
            case 3:
                r = 0;
                break;
            case 4:
                r = 0;
                break;
            case 6:
                r = 0.3f;
                break;
            case 7:
                r = 0.3f;
                break;
            case 8:
                r = 0.3f;
                break;
            case 9:
                r = 0.3f;
                break;
            case 11:
                r = 0.5f;
                break;
            case 12:
                r = 0.5f;
                break;
            case 13:
                r = 0.5f;
                break;
            case 14:
                r = 0.5f;
                break;
            default:
                r = 1;
                break;
        }
		
		return r;
    }
	
	/// <summary>
	/// A second boss is certain on stage 15 and has a 50% chance on each later stage; it does not
	/// reduce the enemy count.
	/// </summary>
	private float GetSecondBossPosibility() {
        float r = 0;
        
		if (currentLevel == 15) {
			r = 1;
        } else if (currentLevel >15 ) {
            r = 0.5f;
        }
		
		return r;
    }
	
	private bool paused = false;

	
	/// <summary>
	/// Every 20th consecutive hit moves the player to the next torture attack, even in testMode.
	/// </summary>
	public void AddStreak(){
		streak ++;
		
		if(streak % 20 == 0){
			pc.NextTortureAttack();
		}
		
		if(testMode){return;}
		// The best streak is a maximum, so it is set directly instead of added through ReportTask.
		if(streak > records[(int)Task.Type.BestStreak]){
			records[(int)Task.Type.BestStreak] = streak;
			CheckTask(Task.Type.BestStreak,streak);
		}
		// A new hit during the 3-second cancel display hides it at once and drops the pending
		// HideStreakText call.
		if(streakCancelObj.active){
			streakCancelObj.active = false;
			CancelInvoke("HideStreakText");
		}
		streakAnim.PlayQueued("Checkmark",QueueMode.PlayNow).speed = 1.5f;
		
		streak1Label.text = streak.ToString();
		streak2Label.text = "streak";
	}
	
	/// <summary>
	/// Nothing happens for a streak of 0, so no cancel text appears without a streak.
	/// </summary>
	public void CancelStreak(){
		if(streak > 0){		
		streak = 0;		
		streakCancelObj.active = true;
		Invoke("HideStreakText",3);
		}
	}
	
	void HideStreakText(){	
		streakCancelObj.active = false;
		streak1Label.text = string.Empty;
		streak2Label.text = string.Empty;
	}
	
	public void ShowTortureMark(bool b){
		tortureMark.active = b;
		tortureText.active = b;
	}
	
	/// <summary>
	/// The Pause key clicks the same UI buttons as the touch controls, so the button tweens run as
	/// well.
	/// </summary>
	void Update(){
		if(gameOver){return;}
		
		if(Input.GetButtonDown("Pause")){
			// Checking both paused and timeScale means a key press acts only when the pause state
			// and time scale agree.
			if(paused && Time.timeScale == 0){
				returnButton.SendMessage("OnClick");
			}else if(!paused && Time.timeScale == 1){
				pauseButton.SendMessage("OnClick");
			}
		}
	}
	
	/// <summary>
	/// Freezes time, limits UI events to the pause layer and hides all touch controls.
	/// </summary>
	private void GameToPause(){
		paused = true;
		Time.timeScale = 0;
		
		uCam.eventReceiverMask = 0x8000;// pause ui;
		
		pc.leftJoy.gameObject.active = false;
		pc.rightJoy.gameObject.active = false;
		pc.a1btn.gameObject.active = false;
		pc.a2btn.gameObject.active = false;
		pc.a3btn.gameObject.active = false;
	}
	
	/// <summary>
	/// Controller type 0 restores both joysticks and buttons a1 and a3, type 1 only the right
	/// joystick; a2 returns in every case.
	/// </summary>
	private void PauseToGame(){
		paused = false;
		Time.timeScale = 1;
		
		uCam.eventReceiverMask = 0x200; // game ui;
		if(pc.ControllerType() == 0){			
			pc.leftJoy.gameObject.active = true;
			pc.rightJoy.gameObject.active = true;
			pc.a1btn.gameObject.active = true;			
			pc.a3btn.gameObject.active = true;
			
		}else if(pc.ControllerType() == 1){			
			pc.rightJoy.gameObject.active = true;	
		}
		pc.a2btn.gameObject.active = true;
	}
	
	/// <summary>
	/// timeScale is global and survives scene loads, so it is reset to 1 before leaving.
	/// </summary>
	private void PauseToMenu(){
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}
	
	private void PauseToRestart(){
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Sending the app to the background mid-game opens the pause menu; the timeScale check skips
	/// this when already paused or over.
	/// </summary>
	void OnApplicationPause(bool pause){
		if(pause && Time.timeScale != 0){
			pauseButton.SendMessage("OnClick");
		}
	}
	
	public void StartGame(){
	}
	
	private void ShowMenu(){
	}
	
	public bool isGameOver(){
		return gameOver;
	}
	
	private bool gameOver = false;
	
	/// <summary>
	/// Freezes the game, shows the objective panel in game-over mode, then fills the run stats,
	/// saves a higher score and credits remaining gold.
	/// </summary>
	public void GameOver(){
		gameOver = true;
		Time.timeScale = 0;
		
		uCam.eventReceiverMask = 0x8000;// pause ui;
		
		pc.leftJoy.gameObject.active = false;
		pc.rightJoy.gameObject.active = false;
		pc.a1btn.gameObject.active = false;
		pc.a2btn.gameObject.active = false;
		pc.a3btn.gameObject.active = false;
		
		
		objectiveTween.gameObject.active = true;
		
		objectiveTween.Play(true);
		
		objectiveToGameOver.active = true;
		objectiveToPause.active = false;
		
		if(testMode){return;}
		scoreLabel.text = string.Format("{0:n0}",records[(int)Task.Type.BestScore]);
		killsLabel.text = string.Format("{0:n0}",records[(int)Task.Type.TotalKills]);
		bossLabel.text = string.Format("{0:n0}",records[(int)Task.Type.BossKills]);
		coinsLabel.text = string.Format("{0:n0}",records[(int)Task.Type.TotalGold]);
		comboLabel.text = string.Format("{0:n0}",records[(int)Task.Type.BestStreak]);
		waveLabel.text = string.Format("{0:n0}",records[(int)Task.Type.BestStage]);
		
		if(records[(int)Task.Type.BestScore] > PlayerPrefs.GetInt("Highscore")){
			newRecordObj.active = true;
			PlayerPrefs.SetInt("Highscore",records[(int)Task.Type.BestScore]);
		}else{
			newRecordObj.active = false;
		}
		
		
		
		Unibiller.CreditBalance("gold",(decimal)(records[(int)Task.Type.TotalGold] - goldCache));
		goldCache = records[(int)Task.Type.TotalGold];
		
	}
	
	
	void Leaderboard(){
	}
	
	private void SubmitScore(int highscore){
	}
}
