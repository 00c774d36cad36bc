/*
 * Tests that build the Game scene through Play and check its match rules: gold and boosts,
 * per-stage enemy counts and mixes, spawn points, drops, tasks, enemy hit reactions, bosses, the
 * hero's life and streak, and items and effects. Each test starts from Play.Game, which wipes
 * PlayerPrefs and rebuilds the scene. Most tests reach private fields and methods by name through
 * Play.Get, Set and Call, so renaming such a member breaks these tests only when they run. The
 * static gl holds the GameLogic of the latest build, and Arena and Record read it. Random.seed is
 * set just before the call under test because the expected result depends on the random sequence.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameRuleTests
{
	/// <summary>
	/// Shared by all tests. Play.cs turns off parallel test runs, so each test reads the gl that it
	/// set itself.
	/// </summary>
	static GameLogic gl;

	/// <summary>The match on, with one enemy of zombiePrefabs[kind] (5: the boss) z units before the hero.</summary>
	static ZombieController Arena(int kind, float z = 3)
	{
		gl = Play.Game();
		Play.Run("seed 3; click Play");
		// Kinds 0 to 4 index zombiePrefabs, and any kind of 5 or more takes bossPrefab. The enemy
		// stands on the z axis at x 0, z units from the origin.
		GameObject prefab = kind < 5 ? gl.zombiePrefabs[kind] : gl.bossPrefab;
		GameObject e = (GameObject)Object.Instantiate(prefab, new Vector3(0, 0, z), Quaternion.identity);
		// Advances the scene a short time before the enemy is handed back, so its components have
		// run before the test acts on it.
		Play.Run("wait 0.04");
		return e.GetComponent<ZombieController>();
	}

	static int Record(Task.Type t)
	{
		// records is a private int array on GameLogic, indexed by the Task.Type value cast to int.
		return ((int[])Play.Get(gl, "records"))[(int)t];
	}

	[Fact]
	public void PlayWithTooLittleGoldIsRefused()
	{
		// With 999 gold and Boost1 selected, Play is refused. The time scale stays 0 and the gold
		// is unchanged.
		Play.Game("currency.gold=999");
		Play.Run("click Boost1; click Play; wait 0.1");
		Assert.Equal("Not enough gold.", Play.Label("boostDesc"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(999, PlayerPrefs.GetInt("currency.gold"));
	}

	[Fact]
	public void BoughtBoostServesThreeMatchesAndCannotBeUnslotted()
	{
		Play.Game("currency.gold=1000");
		Play.Run("click Boost1");
		// Each match uses up one of the three bought uses, leaving 2, then 1, then 0. During each
		// match the hero runs at speed 6.
		foreach (int left in new[] { 2, 1, 0 })
		{
			Play.Run("click Play; wait 0.1");
			Assert.Equal(left, PlayerPrefs.GetInt("boost1"));
			Assert.Equal(6f, Play.Obj("Hero0(Clone)").GetComponent<PlayerController>().speed);
			Play.Run("click Pause; click Restart; wait 0.1; click Slot1");
		}
		// After the last use the slot is empty and its pref is 0, Boost1 shows its icon again, and
		// all 1000 gold has been spent.
		Assert.Equal("Slot1 (0, 0, 0)\n", Host.Look("Slot1"));
		Assert.Equal(0, PlayerPrefs.GetInt("slot1"));
		Assert.Contains("icon", Host.Look("Boost1"));
		Assert.Equal(0, PlayerPrefs.GetInt("currency.gold"));
	}

	/// <summary>
	/// Each row gives a stage, its enemy count and both boss chances. For example, stage 15 gives
	/// 41 enemies and a chance of 1 for each boss, and stage 16 drops the second chance to 0.5.
	/// </summary>
	[Theory]
	[InlineData(1, 5, 0f, 0f)]
	[InlineData(4, 20, 0f, 0f)]
	[InlineData(5, 15, 1f, 0f)]
	[InlineData(6, 23, 0.3f, 0f)]
	[InlineData(10, 35, 1f, 0f)]
	[InlineData(11, 38, 0.5f, 0f)]
	[InlineData(15, 41, 1f, 1f)]
	[InlineData(16, 41, 1f, 0.5f)]
	public void StageSetsEnemyCountAndBossChances(int stage, int enemies, float firstBoss, float secondBoss)
	{
		gl = Play.Game();
		// The stage is set on the private field directly, so none of the menu flow runs.
		Play.Set(gl, "currentLevel", stage);
		Assert.Equal(enemies, Play.Call(gl, "GetNumberOfEnemy"));
		Assert.Equal(firstBoss, Play.Call(gl, "GetFirstBossPosibility"));
		Assert.Equal(secondBoss, Play.Call(gl, "GetSecondBossPosibility"));
	}

	[Fact]
	public void Stage15SpawnsTwoBossesInPlaceOfFiveEnemies()
	{
		gl = Play.Game();
		Play.Set(gl, "currentLevel", 15);
		// The printed spawn count of 38 is below the 41 that the table above gives for stage 15.
		// After 6.1 seconds exactly two bosses are active.
		Assert.Contains("Will spawn enemy: 38", Play.Run("click Play; wait 6.1"));
		Assert.Equal(2, Play.All<Transform>("Boss(Clone)").Length);
	}

	[Theory]
	[InlineData(1, "Combo Zombie")]
	[InlineData(2, "Heavy Skeleton Zombie")]
	[InlineData(3, "Combo Heavy Ranger Zombie")]
	[InlineData(4, "Combo Heavy Ranger Skeleton")]
	[InlineData(12, "Combo Heavy Ranger Skeleton Zombie")]
	public void StagePicksItsEnemyMix(int stage, string kinds)
	{
		gl = Play.Game();
		Play.Set(gl, "currentLevel", stage);
		// A fixed seed makes the 300 draws repeat from run to run. Only the sorted, distinct
		// prefab names are compared, so any stage that can still draw an extra kind fails.
		Random.seed = 1;
		var names = Enumerable.Range(0, 300).Select(i => ((GameObject)Play.Call(gl, "GetZombiePrefab")).name).Distinct().OrderBy(n => n);
		Assert.Equal(kinds, string.Join(" ", names));
	}

	/// <summary>
	/// On levelType 0 the signs of the hero's x and z choose the group: (+,+) gives group 1, (+,-)
	/// gives 2, (-,-) gives 3 and (-,+) gives 4. Type 1 maps the rows shown differently, for
	/// example (-,+) gives group 2.
	/// </summary>
	[Theory]
	[InlineData(0, 1, 1, "spawnGroup1")]
	[InlineData(0, 1, -1, "spawnGroup2")]
	[InlineData(0, -1, -1, "spawnGroup3")]
	[InlineData(0, -1, 1, "spawnGroup4")]
	[InlineData(1, -1, 1, "spawnGroup2")]
	[InlineData(1, 1, -1, "spawnGroup1")]
	public void SpawnPointsFollowTheHerosQuadrant(int levelType, float x, float z, string group)
	{
		gl = Play.Game();
		gl.levelType = levelType;
		Transform[] points = (Transform[])Play.Call(gl, "GetSpawnPoint", new Vector3(x, 0, z));
		// Every returned point must sit directly under the expected group object.
		Assert.All(points, p => Assert.Equal(group, p.parent.name));
	}

	[Theory]
	[InlineData(38, "Coin")]
	[InlineData(17, "Life")]
	[InlineData(19, null)]
	public void DropIsCoinTo60PercentLifeTo65ThenNothing(int seed, string item)
	{
		gl = Play.Game();
		Random.seed = seed;
		// Each seed is paired with the outcome GetSpawnItem gives for it. The ?. turns a null
		// Transform, meaning no drop, into a null name.
		Assert.Equal(item, ((Transform)Play.Call(gl, "GetSpawnItem"))?.name);
	}

	[Theory]
	[InlineData(14, "1", "Dagger")]
	[InlineData(18, "3", "Axe")]
	[InlineData(24, "5", "Blade")]
	[InlineData(30, "2", "Bow")]
	[InlineData(40, "4", "Staff")]
	[InlineData(19, "12345", null)]
	[InlineData(14, "2345", null)]
	public void WeaponItemTakesItsEighthOfChanceOnceItsWeaponIsUpgraded(int seed, string upgraded, string item)
	{
		// Each digit in upgraded becomes a pref such as weapon3level=1. Seed 14 yields Dagger when
		// weapon 1 is upgraded, but nothing when only weapons 2 to 5 are.
		gl = Play.Game(upgraded.Select(w => "weapon" + w + "level=1").ToArray());
		Random.seed = seed;
		Assert.Equal(item, ((Transform)Play.Call(gl, "GetSpawnWeapon"))?.name);
	}

	[Theory]
	[InlineData(0, 1f)]
	[InlineData(1, 0f)]
	public void TaskOfNumZeroIsMetOnlyWhileItsCounterIsZero(int kills, float progress)
	{
		gl = Play.Game();
		// The first task has a target of 0, so only a report of 0 meets it. That case stores
		// progress 1 under Level0Task0, and a report of 1 stores 0.
		Play.Set(gl, "tasks", new TaskLevel(0, new Task(Task.Type.TotalKills, 0), new Task(Task.Type.CutArm, 5), new Task(Task.Type.HeadChop, 5)).tasks);
		gl.ReportTask(Task.Type.TotalKills, kills);
		Assert.Equal(progress, PlayerPrefs.GetFloat("Level0Task0"));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(2, 2)]
	public void AllThreeTasksDoneSavesTheNextTaskLevel(int level, int saved)
	{
		gl = Play.Game("TaskLevel=" + level);
		Play.Set(gl, "tasks", new TaskLevel(level, new Task(Task.Type.CutArm, 1), new Task(Task.Type.HeadChop, 2), new Task(Task.Type.BossKills, 1)).tasks);
		// After one report of each type the HeadChop task, which needs 2, is still open. TaskLevel
		// is unchanged and the second task line reads "1 to go".
		gl.ReportTask(Task.Type.CutArm, 1);
		gl.ReportTask(Task.Type.HeadChop, 1);
		gl.ReportTask(Task.Type.BossKills, 1);
		Assert.Equal(level, PlayerPrefs.GetInt("TaskLevel"));
		Assert.Equal("1 to go", Play.Label("objectivePendingLabel", 1));
		gl.ReportTask(Task.Type.HeadChop, 1);
		// The second HeadChop completes all three tasks. Level 0 saves 1, but level 2 saves 2
		// again, so the level does not rise past 2 here.
		Assert.Equal(saved, PlayerPrefs.GetInt("TaskLevel"));
	}

	/// <summary>
	/// The attack code depends on the arms left and the heavy flag. With both arms, code 1 becomes
	/// 6 when heavy. With only the left arm cut, heavy gives 5. With both arms cut, the code is 4
	/// whether heavy or not.
	/// </summary>
	[Theory]
	[InlineData(false, false, false, 1)]
	[InlineData(true, false, false, 2)]
	[InlineData(false, true, false, 3)]
	[InlineData(true, true, false, 4)]
	[InlineData(false, false, true, 6)]
	[InlineData(true, false, true, 5)]
	[InlineData(false, true, true, 6)]
	[InlineData(true, true, true, 4)]
	public void AttackCodeFollowsTheArmsLeft(bool noLeft, bool noRight, bool heavy, int code)
	{
		ZombieController z = Arena(0, 8);
		Play.Set(z, "noLeftArm", noLeft);
		Play.Set(z, "noRightArm", noRight);
		z.heavyAttack = heavy;
		// The seed is fixed in case the attack choice draws a random number.
		Random.seed = 14;
		Play.Call(z, "AttackBasedOnBodyParts");
		Assert.Equal(code, z.GetComponent<Animator>().GetInteger("Attack"));
	}

	[Theory]
	[InlineData(0, 16, 1, false, true)]
	[InlineData(0, 39, 1, true, false)]
	[InlineData(0, 22, 0, true, true)]
	[InlineData(2, 16, 0, true, true)]
	[InlineData(3, 16, 0, true, true)]
	public void HitCutsAnArmOnceButNeverFromRangersOrCombos(int kind, int seed, int cuts, bool left, bool right)
	{
		ZombieController z = Arena(kind, 8);
		// Both hits reuse the same seed. A kind 0 enemy records at most one arm cut, and kinds 2
		// and 3 keep both arms.
		for (int i = 0; i < 2; i++)
		{
			Random.seed = seed;
			z.ApplyDamage(1, 0, 1, Task.Type.HeroKills);
		}
		Play.Run("wait 0.04");
		Assert.Equal(cuts, Record(Task.Type.CutArm));
		// lArmT and rArmT become null once their arm is cut. With seed 16 a kind 0 enemy loses its
		// left arm, and with seed 22 it loses neither.
		Assert.Equal(left, z.lArmT != null);
		Assert.Equal(right, z.rArmT != null);
	}

	[Theory]
	[InlineData(0, 34, Task.Type.CutInTwo)]
	[InlineData(0, 57, Task.Type.HeadChop)]
	[InlineData(3, 34, Task.Type.HeadChop)]
	public void KillingHitCutsInTwoOrChopsTheHead(int kind, int seed, Task.Type cut)
	{
		ZombieController z = Arena(kind, 8);
		Random.seed = seed;
		// 100 damage kills outright. The death records exactly one of CutInTwo or HeadChop, plus
		// one TotalKills.
		z.ApplyDamage(100, 0, 1, Task.Type.HeroKills);
		Assert.Equal(1, Record(cut));
		Assert.Equal(1, Record(Task.Type.CutInTwo) + Record(Task.Type.HeadChop));
		Assert.Equal(1, Record(Task.Type.TotalKills));
		// Kind 3 is an entry of zombiePrefabs, yet its kill also counts in BossKills.
		Assert.Equal(kind == 3 ? 1 : 0, Record(Task.Type.BossKills));
	}

	[Theory]
	[InlineData(0.3f, 2, 0, 0.3f)]
	[InlineData(-1f, 0, 1, 1f)]
	public void HitFlinchesOrKnocksDownPushedBackByTheOffset(float offset, int hit, int down, float push)
	{
		ZombieController e = Arena(0, 8);
		Animator a = e.GetComponent<Animator>();
		// Starts the enemy in its Hit state before damage arrives.
		a.Play("Zombie.Hit");
		Play.Run("wait 0.04");
		Random.seed = 0;
		// The expected z is taken before the hit. An offset of 0.3 gives Hit 2 and a 0.3 unit
		// push, while an offset of -1 knocks the enemy down and pushes it 1 unit.
		float z = e.transform.position.z + push;
		e.ApplyDamage(1, offset, 2, Task.Type.HeroKills);
		Assert.Equal(hit, a.GetInteger("Hit"));
		Assert.Equal(down, a.GetInteger("Down"));
		Play.Run("wait 1.1");
		Assert.Equal(z, e.transform.position.z, 2);
	}

	/// <summary>
	/// 5 damage takes life from 20 to 15 in Run. In the down, dead and ignore-attack states, life
	/// stays 20.
	/// </summary>
	[Theory]
	[InlineData("Zombie.Run", 15)]
	[InlineData("Zombie.Down", 20)]
	[InlineData("Zombie.Dead", 20)]
	[InlineData("Zombie.IgnoreAttack", 20)]
	public void DamageIsIgnoredWhileDownOrDead(string state, int life)
	{
		ZombieController z = Arena(0, 8);
		z.GetComponent<Animator>().Play(state);
		Play.Run("wait 0.04");
		Random.seed = 0;
		z.ApplyDamage(5, 0, 1, Task.Type.HeroKills);
		Assert.Equal(life, Play.Get(z, "currentLife"));
	}

	[Theory]
	[InlineData(0, false, true)]
	[InlineData(0, true, false)]
	[InlineData(3, false, false)]
	[InlineData(5, false, false)]
	public void OnlyAnOrdinaryTwoArmedEnemyCanBeTortured(int kind, bool armCut, bool can)
	{
		ZombieController z = Arena(kind, 8);
		// Cutting one arm is enough to forbid torture. Kinds 3 and 5 cannot be tortured even with
		// both arms.
		Play.Set(z, "noLeftArm", armCut);
		Assert.Equal(can, z.CanDoTorture());
	}

	[Fact]
	public void NecroKillCountsOnceAmongTheKills()
	{
		ZombieController z = Arena(0, 1);
		// The zombie stands 1 unit from the origin, where the necro is placed.
		Object.Instantiate(gl.necroObj, Vector3.zero, Quaternion.identity);
		Play.Run("wait 0.04; send Necro(Clone) NecroAttack2");
		// A destroyed Unity object compares equal to null, so the zombie may be gone or only
		// flagged dead.
		Assert.True(z == null || (bool)Play.Get(z, "isDead"));
		Assert.Equal(1, Record(Task.Type.TotalKills));
		// The necro's kill is counted once in TotalKills and once in AllyKills.
		Assert.Equal(1, Record(Task.Type.AllyKills));
	}

	[Fact]
	public void FullMeterMakesNearEnemiesDanceAndAHitOnADancerKills()
	{
		ZombieController z = Arena(3);
		// Fire2 does nothing while a2Value is below full.
		Play.Run("press Fire2");
		Assert.False(z.GetComponent<Animator>().GetBool("Dance"));
		Play.Set(gl.pc, "a2Value", 100);
		// With a2Value at 100, Fire2 makes the near enemy dance and resets the meter to 0. A
		// single damage point then kills the dancer.
		Play.Run("press Fire2");
		Assert.True(z.GetComponent<Animator>().GetBool("Dance"));
		Assert.Equal(0, Play.Get(gl.pc, "a2Value"));
		z.ApplyDamage(1, 0, 1, Task.Type.HeroKills);
		Assert.Equal(1, Record(Task.Type.TotalKills));
	}

	[Fact]
	public void BossTakesOnlyCriticalHitsWhileGrabbingAndDiesAfterSixSeconds()
	{
		ZombieController boss = Arena(5);
		// A 150 damage hit with the last flag set adds 8 to a2Value.
		boss.ApplyDamage(150, 0, 1, Task.Type.HeroKills, false, true);
		Assert.Equal(8, Play.Get(gl.pc, "a2Value"));
		boss.GetComponent<Animator>().Play("Zombie.Grab");
		Play.Run("wait 0.04");
		// While the boss is in its Grab state, a normal 100 damage hit leaves its life at 50.
		boss.ApplyDamage(100, 0, 1, Task.Type.HeroKills);
		Assert.Equal(50, Play.Get(boss, "currentLife"));
		// A critical hit starts the death. The score stays 0 until six seconds have passed, then
		// becomes 100 once the boss is destroyed.
		boss.ApplyDamage(100, 0, 1, Task.Type.HeroKills, true);
		Play.Run("wait 5.9");
		Assert.Equal("0", Play.Label("hudScoreLabel"));
		Play.Run("wait 0.2");
		Assert.True(boss == null);
		Assert.Equal("100", Play.Label("hudScoreLabel"));
		Assert.Equal(1, Record(Task.Type.BossKills));
	}

	[Fact]
	public void HeroLifeStopsAtZeroAndGameOverIgnoresFurtherDamage()
	{
		// The stored high score of 1000 beats the match's score, so no new-record mark is shown
		// and the pref keeps 1000.
		gl = Play.Game("Highscore=1000");
		Play.Run("click Play; wait 0.1");
		// 100 damage exceeds the hero's life, yet life stops at 0 and the game ends with the time
		// scale at 0.
		gl.pc.ApplyDamage(100, 0, 1, Vector3.forward, null, false, null);
		Assert.Equal(0, gl.pc.GetCurrentLife());
		Assert.True(gl.isGameOver());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("", Host.Look("newRecord"));
		Assert.Equal(1000, PlayerPrefs.GetInt("Highscore"));
		// After game over, further damage is ignored even once life is set back to 10.
		gl.pc.SetCurrentLife(10);
		gl.pc.ApplyDamage(5, 0, 1, Vector3.forward, null, false, null);
		Assert.Equal(10, gl.pc.GetCurrentLife());
	}

	[Fact]
	public void EveryTwentiethOfAStreakGivesATortureAndDamageCancelsTheStreak()
	{
		gl = Play.Game();
		Play.Run("click Play");
		// Nineteen streaks give no torture mark, and the twentieth shows it along with the label
		// 20.
		for (int i = 0; i < 19; i++)
			gl.AddStreak();
		Assert.Equal("", Host.Look("tortureMark"));
		gl.AddStreak();
		Assert.Equal("20", Play.Label("streak1Label"));
		Assert.NotEqual("", Host.Look("tortureMark"));
		// Any damage shows the cancel mark. After 3.1 seconds the mark and the label are gone, and
		// the next streak starts again at 1.
		gl.pc.ApplyDamage(1, 0, 1, Vector3.forward, null, false, null);
		Assert.NotEqual("", Host.Look("streakCancel"));
		Play.Run("wait 3.1");
		Assert.Equal("", Host.Look("streakCancel"));
		Assert.Equal("", Play.Label("streak1Label"));
		gl.AddStreak();
		Assert.Equal("1", Play.Label("streak1Label"));
	}

	[Fact]
	public void HandTriggerAllowsTheGrabAndTheThrownHeroLandsThreeUnitsAway()
	{
		ZombieController z = Arena(0);
		// With nothing touching the hand, StartGrab is cancelled and the hero can still be
		// grabbed.
		Play.Run("send Zombie(Clone) StartGrab");
		Assert.True(z.GetComponent<Animator>().GetBool("CancelGrab"));
		Assert.True(gl.pc.CanGrab());
		Play.Run("wait 1");
		// A box collider passes through the hand and then leaves. After that, the next StartGrab
		// and OnGrab hold the hero at the hand.
		GameObject passer = new GameObject("Passer");
		passer.AddComponent<BoxCollider>();
		passer.transform.position = z.handTransform.position;
		Play.Run("wait 0.04");
		passer.transform.position = new Vector3(0, 0, 20);
		Play.Run("wait 0.04; send Zombie(Clone) StartGrab; send Zombie(Clone) OnGrab");
		Assert.False(gl.pc.CanGrab());
		Assert.Equal(z.handTransform.position, gl.pc.GetPosition());
		Vector3 held = gl.pc.GetPosition();
		Play.Run("send Zombie(Clone) Throw; wait 0.5");
		Assert.True(gl.pc.IsFlying());
		Play.Run("wait 0.6");
		Assert.False(gl.pc.IsFlying());
		Vector3 landed = gl.pc.GetPosition();
		// Only the ground-plane distance from the held point is checked, so any height change on
		// landing is ignored.
		Assert.Equal(3, new Vector3(landed.x - held.x, 0, landed.z - held.z).magnitude, 2);
		// Sideways input moving the hero more than 1 unit in 0.5 seconds shows that control
		// returns after the throw.
		Play.Run("axis Horizontal 1; wait 0.5");
		Assert.True(gl.pc.GetPosition().x > landed.x + 1);
	}

	[Fact]
	public void RangerStaysAtRangeAndItsArrowHitsTheHero()
	{
		ZombieController z = Arena(2, 5);
		Play.Run("wait 0.5; send Ranger(Clone) ReleaseArrow");
		GameObject arrow = Play.Obj("Arrow(Clone)");
		Play.Run("wait 1.5");
		// After two seconds the ranger still stands at z 5. Its arrow leaves the hero at 57 life
		// and is inactive afterwards.
		Assert.Equal(5, z.transform.position.z, 2);
		Assert.Equal(57, gl.pc.GetCurrentLife());
		Assert.False(arrow.activeSelf);
	}

	[Fact]
	public void SkeletonWandersWhenItsTimerRunsOut()
	{
		ZombieController z = Arena(1, 8);
		// Emptying aiTime sends the skeleton into its Zombie.Wonder state on the next step.
		Play.Set(z, "aiTime", 0f);
		Play.Run("wait 0.04");
		Assert.True(z.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Zombie.Wonder"));
	}

	/// <summary>
	/// Life 30 heals to 50, and life 50 stops at 60.
	/// </summary>
	[Theory]
	[InlineData(30, 50)]
	[InlineData(50, 60)]
	public void LifeItemHealsTwentyUpToMaxLife(int life, int healed)
	{
		gl = Play.Game();
		Play.Run("click Play");
		gl.pc.SetCurrentLife(life);
		// Within 0.1 seconds the pickup is replaced by its LifeFly effect, and the heal shows one
		// second later.
		PoolManager.Pools["Items"].Spawn(gl.itemLifePrefab, Vector3.zero, Quaternion.identity);
		Play.Run("wait 0.1");
		Assert.NotNull(Play.Obj("LifeFly(Clone)"));
		Assert.Null(Play.Obj("Life(Clone)"));
		Play.Run("wait 1");
		Assert.Equal(healed, gl.pc.GetCurrentLife());
	}

	[Fact]
	public void WeaponItemWalkedOntoGoesAndItsWeaponKillsAPlainZombieInOneHit()
	{
		// The Axe weapon is at level 6, and the Axe item lies 2 units to the hero's right.
		gl = Play.Game("weapon3level=6");
		Play.Run("seed 3; click Play");
		PoolManager.Pools["Items"].Spawn(gl.itemAxePrefab, new Vector3(2, 0, 0), Quaternion.identity);
		// Half a second of right input walks the hero onto the item. The zombie then placed 1 unit
		// ahead dies from one Fire1.
		Play.Run("axis Horizontal 1; wait 0.5; axis Horizontal 0; wait 0.1");
		Assert.Null(Play.Obj("Axe(Clone)"));
		Object.Instantiate(gl.zombiePrefabs[0], gl.pc.GetPosition() + new Vector3(0, 0, 1), Quaternion.identity);
		Play.Run("wait 0.04; press Fire1");
		Assert.Equal(1, Record(Task.Type.TotalKills));
	}

	[Fact]
	public void WeaponItemsComeAtEightSecondsThenEveryThirty()
	{
		// With all five weapons upgraded, no item exists at 7.9 seconds and at least one exists at
		// 8.1.
		Play.Game("weapon1level=1", "weapon2level=1", "weapon3level=1", "weapon4level=1", "weapon5level=1");
		Play.Run("seed 2; click Play; wait 7.9");
		Assert.Equal("", Host.Look("Items"));
		Play.Run("wait 0.2");
		// Counts the lines that Host.Look prints for Items. The count holds until 37.9 seconds and
		// grows by 38.1, which is 30 seconds after the first item.
		int first = Host.Look("Items").Split('\n').Length;
		Play.Run("wait 29.8");
		Assert.Equal(first, Host.Look("Items").Split('\n').Length);
		Play.Run("wait 0.2");
		Assert.True(Host.Look("Items").Split('\n').Length > first);
	}

	[Fact]
	public void RecordingStoppedDuringPlayShowsNoReplay()
	{
		Play.Game();
		// Stopping the recording mid-match leaves the replay panel hidden.
		Play.Run("click Play; wait 0.1; send Everyplay StopRecording");
		Assert.Equal("", Host.Look("ReplayPanel"));
	}

	[Fact]
	public void CoinEffectSpinsHidesItsCoinAndGoes()
	{
		gl = Play.Game();
		Play.Run("click Play");
		// The effect is turning by 0.1 seconds and hides the coin by 1.2 seconds. It is destroyed
		// by 1.7 seconds.
		gl.pc.PickUpCoin();
		Transform fly = Play.Obj("CoinFly(Clone)").transform;
		Play.Run("wait 0.1");
		Assert.NotEqual(0, fly.localEulerAngles.y);
		Play.Run("wait 1.1");
		Assert.Equal("", Host.Look("coin"));
		Play.Run("wait 0.5");
		Assert.True(fly == null);
	}

	[Fact]
	public void TortureSliceFliesLandsAndGoes()
	{
		ZombieController z = Arena(0, 8);
		// The slice rises above 1 unit within 0.5 seconds. It is grounded by 3.5 seconds and
		// destroyed by 8.5.
		z.Torture();
		ZombieSlice slice = Play.Obj("Slice(Clone)").GetComponent<ZombieSlice>();
		Play.Run("wait 0.5");
		Assert.True(slice.transform.position.y > 1);
		Assert.False(slice.isGrounded);
		Play.Run("wait 3");
		Assert.True(slice.isGrounded);
		Play.Run("wait 5");
		Assert.True(slice == null);
	}
}
