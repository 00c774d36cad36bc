/*
 * Plays the game end to end by feeding Play.Run scripts of semicolon-separated commands such as
 * seed, click, press, axis, send and wait, then checks label text, Host.Look descriptions, saved
 * PlayerPrefs values and component fields. Every test first calls Play.Game, some with key=value
 * strings whose keys the asserts later read back as PlayerPrefs, such as currency.gold and
 * Highscore. Start and the Hits scripts are shared openings, so the tests that use them begin from
 * the same seed and the same run of attacks. An empty Host.Look result is what the asserts treat
 * as an object not being shown, and a non-empty one as present.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameJobTests
{
	/// <summary>
	/// Seed 3, press the Play button, then five seconds of play before the first attack.
	/// </summary>
	public const string Start = "seed 3; click Play; wait 5";
	/// <summary>
	/// Attack scripts built with Play.Times from one step of a Fire1 press and 0.3 seconds of
	/// waiting; with 6 or 40 steps they hold 1.8 or 12 seconds of waits.
	/// </summary>
	public static readonly string Hits6 = Play.Times(6, "press Fire1; wait 0.3"), Hits40 = Play.Times(40, "press Fire1; wait 0.3");

	[Fact]
	public void ShopPicksBoostsPaysAndCarriesUses()
	{
		Play.Game("currency.gold=5000");
		Play.Run("click Boost1; click Boost3");
		// The two picked boosts show a total cost of 2,000 out of the 5,000 gold set above.
		Assert.Equal("2,000", Play.Label("costLabel"));
		Assert.Contains("segment5 (160, 0, 0) fill 1", Host.Look("lifeBar"));
		Play.Run("click Boost4");
		Assert.StartsWith("Locked: unlock the golem", Play.Label("boostDesc"));
		Play.Run("click Slot2");
		Assert.Equal("1,000", Play.Label("costLabel"));
		Assert.Contains("no store is reachable", Play.Run("click AddCoin"));
		Play.Run("click Play; wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("", Host.Look("Shop"));
		Play.Run("click Pause; click Restart; wait 0.1");
		// 4,000 is the starting 5,000 less the 1,000 cost shown after Slot2 was clicked.
		Assert.Equal("4,000", Play.Label("balanceLabel"));
		Assert.Contains("icon", Host.Look("Slot1"));
	}

	[Fact]
	public void MatchStartsWithHeroWeaponsObjectivesHudAndBoosts()
	{
		Play.Game("SelectedPlayer=2", "weapon1level=2", "weapon5level=1", "Highscore=70", "currency.gold=1000");
		string output = Play.Run("click Boost1; seed 2; click Play; wait 8.5");
		PlayerController pc = Play.Obj("Hero2(Clone)").GetComponent<PlayerController>();
		// Compared to four decimal places, since 1.2 has no exact binary value.
		Assert.Equal(1.2, pc.weapon1damage, 4);
		Assert.Equal(6f, pc.speed);
		Assert.Contains("Chartboost", output);
		Assert.Contains("Dagger(Clone) (4, 0, -4)", Host.Look("Items"));
		Assert.Contains("Blade(Clone) (-4, 0, 4)", Host.Look("Items"));
		Assert.Equal("Kill 30 zombies", Play.Label("objectiveLabel"));
		Assert.Equal("x1.0", Play.Label("objectiveCurrentLabel"));
		Assert.Equal("x1.2", Play.Label("objectiveNextLabel"));
		Assert.Equal("0", Play.Label("hudScoreLabel"));
		Assert.Equal("best : 70", Play.Label("highscoreLabel"));
		Assert.Equal("0", Play.Label("coinLabel"));
	}

	[Fact]
	public void WaveClearedBringsNextStageHighscoreAndGold()
	{
		Play.Game();
		string output = Play.Run(Start, Hits40);
		Assert.Contains("Will spawn enemy: 5", output);
		Assert.Contains("Will spawn enemy: 10", output);
		Assert.Equal("STAGE 3", Play.Label("levelLabel"));
		Assert.Equal(280, PlayerPrefs.GetInt("Highscore"));
		Assert.Equal(50, PlayerPrefs.GetInt("currency.gold"));
	}

	[Fact]
	public void EnemiesChaseAndHurtThroughAttackEvents()
	{
		GameLogic gl = Play.Game();
		Play.Run("seed 3; click Play; wait 7");
		// After 7 seconds of play, every zombie must have closed to within 2 units of the origin.
		Assert.All(Play.All<Transform>("Zombie(Clone)"), z => Assert.True(z.position.magnitude < 2));
		Play.Run("send Zombie(Clone) ZombieAttack2");
		// Sending ZombieAttack2 to the zombie is enough to bring the hero's life down to 30, and
		// the life bar to half of its second segment.
		Assert.Equal(30, gl.pc.GetCurrentLife());
		Assert.Contains("segment2 (40, 0, 0) fill 0.5", Host.Look("lifeBar"));
	}

	[Fact]
	public void HitsBuildStreakAndTwentiethGivesTorture()
	{
		Play.Game();
		Play.Run(Start, Hits40);
		Assert.Equal("30", Play.Label("streak1Label"));
		Assert.NotEqual("", Host.Look("tortureMark"));
		int score = int.Parse(Play.Label("hudScoreLabel"));
		// The score is read before Fire3, so the expected value is exactly 20 more than it.
		Play.Run("wait 2; press Fire3");
		Assert.NotEqual("", Host.Look("Slice(Clone)"));
		Assert.Equal("", Host.Look("tortureMark"));
		Assert.Equal((score + 20).ToString(), Play.Label("hudScoreLabel"));
	}

	[Fact]
	public void KillingHitScoresTimesMultiplierAndSlices()
	{
		Play.Game("TaskLevel=2");
		// Three presses with waits, then a fourth with no wait, so the asserts run right after the
		// last hit.
		Play.Run(Start, Play.Times(3, "press Fire1; wait 0.3"), "press Fire1");
		Assert.Equal("90", Play.Label("hudScoreLabel"));
		Assert.Equal(3, Play.All<Transform>("Ragdoll(Clone)").Length);
		Assert.Contains("\"19 to go\"", Host.Look("Row2"));
	}

	[Fact]
	public void AlliesFollowTheHeroAndFight()
	{
		GameLogic gl = Play.Game("currency.gold=2000", "Player1=1", "Player2=1");
		Play.Run("seed 3; click Boost4; click Boost5; click Play");
		Assert.StartsWith("Golem(Clone) (1.5, 0, 0)", Host.Look("Golem(Clone)"));
		Assert.StartsWith("Necro(Clone) (-1.5, 0, 0)", Host.Look("Necro(Clone)"));
		Play.Run("axis Horizontal -1; wait 3; axis Horizontal 0; wait 5");
		// Vector3 equality goes through Equals, which in the stub counts points under 1e-5 apart
		// (squared distance below 1e-10) as equal, so small float drift still passes.
		Assert.Equal(new Vector3(-10, 0.1f, 0), gl.pc.GetPosition());
		Assert.True(Play.Obj("Golem(Clone)").transform.position.x < -6);
		Assert.True(Play.Obj("Necro(Clone)").transform.position.x < -6);
		Play.Run("send Golem(Clone) GolemSkill; wait 0.1");
		Assert.NotEqual("0", Play.Label("hudScoreLabel"));
	}

	[Fact]
	public void CoinPickupFliesToTheCoinLabel()
	{
		Play.Game();
		Play.Run(Start, Hits6);
		Assert.Equal("+ 25 coins", Play.Label("coinAdd"));
		Assert.NotEqual("", Host.Look("CoinFly(Clone)"));
		Play.Run("wait 1.2");
		Assert.Equal("50", Play.Label("coinLabel"));
		Assert.Contains("segment2 (40, 0, 0) fill 0.25", Host.Look("coinBar"));
	}

	[Fact]
	public void LastTaskDoneNotifiesAndSavesTaskLevel()
	{
		Play.Game("Level0Task0=1", "Level0Task1=1");
		Assert.Equal("Done", Play.Label("objectivePendingLabel"));
		string output = Play.Run(Start, Hits40);
		Assert.Contains("Upgrade to : 1", output);
		Assert.Equal("Reach stage 3", Play.Label("Notification3"));
		Assert.EndsWith("fill 1\n", Host.Look("objectiveProgress"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("Level0Task2"));
		Assert.Equal(1, PlayerPrefs.GetInt("TaskLevel"));
	}

	[Fact]
	public void PauseResumeRestartAndMenu()
	{
		Play.Game();
		Play.Run("click Pause; click Play; wait 1");
		Assert.NotEqual("", Host.Look("a1btn"));
		Play.Run("press Pause");
		Assert.Equal("", Host.Look("a1btn"));
		// While paused, five seconds pass with no spawn message; after the second Pause press, 2.5
		// seconds are enough for one.
		Assert.DoesNotContain("Spawn for level", Play.Run("wait 5"));
		Play.Run("press Pause");
		Assert.NotEqual("", Host.Look("a1btn"));
		Assert.Contains("Spawn for level", Play.Run("wait 2.5"));
		Play.Run("send GameLogic OnApplicationPause true");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("", Host.Look("leftJoy"));
		Play.Run("click Return");
		Assert.NotEqual("", Host.Look("leftJoy"));
		Play.Run("click Restart; wait 0.1");
		Assert.Equal("", Host.Look("Shop"));
		Play.Run("click Pause; click Restart; wait 0.1");
		Assert.NotEqual("", Host.Look("Shop"));
		Assert.Contains("not part of this program", Play.Run("click Menu; wait 0.1"));
		Assert.False(Host.Run("wait 0.1"));
	}

	[Fact]
	public void GameOverShowsStatsNewRecordAndBanksGold()
	{
		Play.Game();
		// Twelve rounds, each sending ZombieAttack2 to the Zombie, Combo and Heavy clones followed
		// by 0.5 seconds of waiting, take 6 seconds after Hits6 and the 5-second wait.
		Play.Run(Start, Hits6, "wait 5", Play.Times(12, "send Zombie(Clone) ZombieAttack2; send Combo(Clone) ZombieAttack2; send Heavy(Clone) ZombieAttack2; wait 0.5"));
		string[] labels = { "scoreLabel", "killsLabel", "bossLabel", "coinsLabel", "comboLabel", "waveLabel" };
		// Compared element by element in the order of the labels array.
		Assert.Equal(new[] { "100", "5", "0", "50", "10", "2" }, labels.Select(l => Play.Label(l)));
		Assert.NotEqual("", Host.Look("newRecord"));
		Assert.Equal(100, PlayerPrefs.GetInt("Highscore"));
		Assert.Equal(50, PlayerPrefs.GetInt("currency.gold"));
	}

	[Fact]
	public void StoppedRecordingAfterGameOverShowsReplay()
	{
		Play.Game();
		Play.Run("seed 3; click Play; wait 7; send Zombie(Clone) ZombieAttack2; wait 0.5; send Zombie(Clone) ZombieAttack2; send Everyplay StopRecording");
		Assert.NotNull(Play.Obj("replayTexture").GetComponent<UITexture>().mainTexture);
		Assert.Contains("playing the last recording", Play.Run("click Replay"));
	}

	[Fact]
	public void IndicatorFollowsBossInsideScreenEdges()
	{
		Play.Game();
		Play.Run("seed 3; click Play; wait 0.5; send GameLogic SpawnOneBoss; wait 3");
		Transform boss = Play.Obj("Boss(Clone)").transform, mark = Play.Obj("Indicator").transform;
		Vector3 p = boss.position;
		Play.Run("wait 0.04");
		Vector3 v = Camera.main.WorldToViewportPoint(p);
		// Viewport 0 to 1 maps to 16 to 1008 across and 16 to 752 up, a 16-unit margin inside a
		// 1024 by 768 area.
		Assert.Equal(992 * v.x + 16, mark.localPosition.x, 2);
		Assert.Equal(736 * v.y + 16, mark.localPosition.y, 2);
		boss.position = new Vector3(100, 0, 0);
		Play.Run("wait 0.04");
		// A boss far to the right pins the marker to the right edge, 1008 = 992 + 16.
		Assert.Equal(1008, mark.localPosition.x, 2);
		Assert.InRange(mark.localPosition.y, 16, 752);
		boss.position = new Vector3(0, 0, -30);
		Play.Run("wait 0.04");
		// A boss at z -30 must put the marker at bottom centre: 512 is half of 1024, and 16 is the
		// bottom margin.
		Assert.Equal(new Vector3(512, 16, 0), mark.localPosition);
	}

	[Fact]
	public void RagdollIsThrownFrozenAndRemoved()
	{
		Play.Game();
		Play.Run(Start, Play.Times(4, "press Fire1; wait 0.3"));
		Rigidbody spine = Play.Obj("Ragdoll(Clone)").GetComponentsInChildren<Rigidbody>()[0];
		// The spine must be at world height exactly 0 and away from local (0, 1.2, 0); four
		// seconds later it must be kinematic, and four seconds after that gone.
		Assert.Equal(0, spine.transform.position.y);
		Assert.NotEqual(new Vector3(0, 1.2f, 0), spine.transform.localPosition);
		Assert.False(spine.isKinematic);
		Play.Run("wait 4");
		Assert.True(spine.isKinematic);
		Play.Run("wait 4");
		// spine == null uses UnityEngine.Object's operator, which also counts a destroyed object
		// as null; Assert.Null would check the plain reference and fail.
		Assert.True(spine == null);
	}
}
