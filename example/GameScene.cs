/*
 * Creates the Game scene's objects in code and fills the fields of GameLogic, BoostController,
 * GameRecorder, the hero, zombie and ally prefabs so that every reference is set before those
 * components wake. Build makes the shared sound and the effect, slice and ragdoll prefabs into
 * static fields, and the Zombie helper reads those fields, so they must be made before any Zombie
 * call. The small helpers each build one kind of object: buttons on a UICamera layer, hidden
 * objects, labels, segmented bars, tweens, spawn arcs, colliders and prefabs. Prefabs go through
 * Make.Prefab, and scene objects go under the Game and UI roots.
 */
using UnityEngine;

/// <summary>
/// The Game scene: a 20 x 20 arena around the origin, GameLogic with its HUD, objectives, shop and
/// replay panel, and the prefabs it spawns. Scene objects are wired under inactive roots and then
/// activated, GameLogic first, since Awake reads the fields.
/// </summary>
public static class GameScene
{
	// UICamera layers: the HUD while playing, the shop and the pause UI while time stands.
	const int GameUI = 9, PauseUI = 15;
	/// <summary>
	/// One AudioClip, made at the start of Build and put into every sound field the scene sets:
	/// coin, zombie and ally sounds alike.
	/// </summary>
	static AudioClip clip;
	/// <summary>
	/// Prefab transforms made in the Effects section of Build and copied into each zombie by
	/// Zombie, which would leave those fields null if it ran first.
	/// </summary>
	static Transform blood, mud, slash, ragdoll;
	static GameObject slice;

	public static void Build()
	{
		// A new clip on every Build, since Host's Load builds the scene again on a reload.
		clip = new AudioClip();
		// 14 up and 12 back, then turned toward the origin, so the camera looks down at the arena
		// centre from the z- side.
		GameObject cam = Make.Obj("MainCamera", null, new Vector3(0, 14, -12));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.LookAt(Vector3.zero);

		GameObject game = Hidden("Game", null), ui = Hidden("UI", null);
		Transform g = game.transform, u = ui.transform;
		GameLogic gl = Make.Add<GameLogic>("GameLogic", g);
		GameObject logic = gl.gameObject;

		// Markers: topT at z+, downT at z-, leftT at x+, rightT at x-.
		gl.centerT = Make.Obj("centerT", g).transform;
		gl.spawnT = Make.Obj("spawnT", g).transform;
		gl.topT = Make.Obj("topT", g, new Vector3(0, 0, 10)).transform;
		gl.downT = Make.Obj("downT", g, new Vector3(0, 0, -10)).transform;
		gl.leftT = Make.Obj("leftT", g, new Vector3(10, 0, 0)).transform;
		gl.rightT = Make.Obj("rightT", g, new Vector3(-10, 0, 0)).transform;
		// Two weapon markers, diagonally opposite across the centre at (4, -4) and (-4, 4).
		gl.weaponT = new Transform[] { Make.Obj("weaponT1", g, new Vector3(4, 0, -4)).transform, Make.Obj("weaponT2", g, new Vector3(-4, 0, 4)).transform };
		// GetSpawnPoint: group 1 serves the hero at x+ z+, 2 at x+ z-, 3 at x- z-, 4 at x- z+.
		gl.spawnGroup1 = SpawnGroup("spawnGroup1", g, 1, 1);
		gl.spawnGroup2 = SpawnGroup("spawnGroup2", g, 1, -1);
		gl.spawnGroup3 = SpawnGroup("spawnGroup3", g, -1, -1);
		gl.spawnGroup4 = SpawnGroup("spawnGroup4", g, -1, 1);

		// HUD
		gl.uCam = Make.Add<UICamera>("UICamera", u);
		gl.levelLabel = Label("levelLabel", u, "STAGE 1");
		gl.hudScoreLabel = Label("hudScoreLabel", u);
		gl.highscoreLabel = Label("highscoreLabel", u);
		// Five segments of 20 span 100, the life that the life boost in PlayerController.Boost
		// sets.
		gl.lifeBar = Bar("lifeBar", u, 20);
		// 60 is PlayerController.maxLife, the life a hero starts with.
		gl.lifeBar.SetValueCurrent(60);
		gl.lifeBarPos = new Transform[5];
		// Five here must match the five segments that Bar makes, or the index runs past the
		// segments array.
		for (int i = 0; i < 5; i++)
			gl.lifeBarPos[i] = gl.lifeBar.segments[i].transform;
		// The coin bar uses the same five segments, worth 200 each.
		gl.coinBar = Bar("coinBar", u, 200);
		gl.coinLabel = Label("coinLabel", u);
		gl.coinLabelPos = gl.coinLabel.transform;
		gl.coinAdd = Label("coinAdd", u);
		gl.coinTween = Tween(gl.coinAdd.gameObject);
		gl.lifeTween = Tween(Make.Obj("lifeAdd", u));
		gl.coinClip = clip;
		gl.streak1Label = Label("streak1Label", u);
		gl.streak2Label = Label("streak2Label", u);
		gl.streakAnim = Make.Add<Animation>("streakAnim", u);
		gl.streakCancelObj = Hidden("streakCancel", u);
		gl.tortureMark = Hidden("tortureMark", u);
		gl.tortureText = Hidden("tortureText", u);
		// Scene-side controls, shared by reference with every hero prefab below; PlayerController
		// takes input only while the matching object is active in the hierarchy.
		Transform[] controls = new Transform[5];
		string[] controlNames = { "leftJoy", "rightJoy", "a1btn", "a2btn", "a3btn" };
		for (int i = 0; i < 5; i++)
			controls[i] = Make.Obj(controlNames[i], u).transform;
		// Pause is the only button on the HUD layer; Return, Menu and Restart sit on the pause
		// layer with the shop buttons.
		gl.pauseButton = Button("Pause", u, logic, "GameToPause", GameUI);
		gl.returnButton = Button("Return", u, logic, "PauseToGame", PauseUI);
		Button("Menu", u, logic, "PauseToMenu", PauseUI);
		Button("Restart", u, logic, "PauseToRestart", PauseUI);

		// Objectives: the panel listed before the match and shown again at game over, its rows and
		// the notifications.
		GameObject panel = Make.Obj("Objectives", u);
		Transform o = panel.transform;
		gl.objectiveTween = panel.AddComponent<UITweener>();
		// The pause part of the panel starts active, and the game-over part starts hidden.
		gl.objectiveToPause = Make.Obj("objectiveToPause", o);
		gl.objectiveToGameOver = Hidden("objectiveToGameOver", o);
		Transform over = gl.objectiveToGameOver.transform;
		gl.scoreLabel = Label("scoreLabel", over);
		gl.killsLabel = Label("killsLabel", over);
		gl.bossLabel = Label("bossLabel", over);
		gl.coinsLabel = Label("coinsLabel", over);
		gl.comboLabel = Label("comboLabel", over);
		gl.waveLabel = Label("waveLabel", over);
		gl.newRecordObj = Hidden("newRecord", over);
		gl.objectiveProgress = Make.Add<UISprite>("objectiveProgress", o);
		gl.objectiveProgress.fillAmount = 0;
		gl.objectiveCurrentLabel = Label("objectiveCurrentLabel", o);
		gl.objectiveNextLabel = Label("objectiveNextLabel", o);
		gl.objectiveGrid = Make.Add<UIGrid>("objectiveGrid", o);
		// Every objective array holds three entries, one per row, matching the three tasks in each
		// TaskLevel of SharedData.
		gl.objectiveLabels = new UILabel[3];
		gl.objectivePendingLabels = new UILabel[3];
		gl.objectiveCheckmarks = new GameObject[3];
		gl.objectiveNotificationLabels = new UILabel[3];
		gl.objectiveNotificationTweens = new UIButtonTween[3];
		for (int i = 0; i < 3; i++)
		{
			Transform row = Make.Obj("Row" + (i + 1), gl.objectiveGrid.transform).transform;
			gl.objectiveLabels[i] = Label("objectiveLabel", row);
			gl.objectivePendingLabels[i] = Label("objectivePendingLabel", row);
			gl.objectiveCheckmarks[i] = Hidden("objectiveCheckmark", row);
			// Each notification hangs off the UI root rather than off its row, starts hidden, and
			// carries its own label and tween.
			GameObject note = Hidden("Notification" + (i + 1), u);
			gl.objectiveNotificationLabels[i] = note.AddComponent<UILabel>();
			gl.objectiveNotificationTweens[i] = Tween(note);
		}

		// Shop: three slots, five boosts, Play and AddCoin.
		BoostController bc = Make.Add<BoostController>("Shop", u);
		Transform s = bc.transform;
		bc.gameLogic = gl;
		bc.balanceLabel = Label("balanceLabel", s);
		bc.costLabel = Label("costLabel", s);
		bc.boostDesc = Label("boostDesc", s);
		bc.mSlots = new BoostSlot[3];
		for (int i = 0; i < 3; i++)
		{
			// Slots and boosts are buttons with a null target and function Click; the BoostSlot or
			// BoostItem on the same object holds the index and the controller.
			BoostSlot slot = Button("Slot" + (i + 1), s, null, "Click", PauseUI).AddComponent<BoostSlot>();
			slot.index = i;
			slot.bc = bc;
			slot.icon = Make.Add<UITexture>("icon", slot.transform);
			slot.iconDark = Make.Add<UITexture>("iconDark", slot.transform);
			bc.mSlots[i] = slot;
		}
		bc.mBoosts = new BoostItem[5];
		for (int i = 0; i < 5; i++)
		{
			BoostItem item = Button("Boost" + (i + 1), s, null, "Click", PauseUI).AddComponent<BoostItem>();
			item.index = i;
			item.bc = bc;
			item.icon = new Texture2D(1, 1);
			item.iconRoot = Make.Obj("icon", item.transform);
			item.priceLabel = Label("priceLabel", item.transform);
			bc.mBoosts[i] = item;
		}
		Button("Play", s, bc.gameObject, "BoostToGame", PauseUI);
		Button("AddCoin", s, bc.gameObject, "AddCoin", PauseUI);

		// Replay panel, shown by GameRecorder after game over.
		GameRecorder rec = Make.Add<GameRecorder>("GameRecorder", g);
		rec.gameLogic = gl;
		rec.replayObj = Hidden("ReplayPanel", u);
		rec.replayTexture = Make.Add<UITexture>("replayTexture", rec.replayObj.transform);
		Button("Replay", rec.replayObj.transform, rec.gameObject, "ShowReplay", PauseUI);

		// Effects
		blood = Effect("Blood").transform;
		mud = Effect("Mud").transform;
		slash = Effect("Slash").transform;
		gl.coinFly = Fly("CoinFly");
		gl.lifeFly = Fly("LifeFly");
		slice = Make.Prefab("Slice");
		slice.AddComponent<Rigidbody>();
		slice.AddComponent<ZombieSlice>();
		GameObject arrow = Make.Prefab("Arrow");
		// The box is longest along z, which EnemyArrow.SetMove points along the flight direction
		// with LookRotation.
		Trigger(arrow, new Vector3(0.2f, 0.2f, 0.8f));
		arrow.AddComponent<EnemyArrow>();
		GameObject doll = Make.Prefab("Ragdoll");
		// Bones returns the spine first, so the Rigidbody goes on the ragdoll's spine and is
		// handed to ZombieRigidbody.
		doll.AddComponent<ZombieRigidbody>().spine = Bones(doll.transform)[0].gameObject.AddComponent<Rigidbody>();
		// Kept so that each Zombie call can set it as Hackable.alternatePrefab.
		ragdoll = doll.transform;

		// Heroes, enemies, allies, items
		gl.playerPrefabs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject h = Make.Prefab("Hero" + i);
			h.tag = "Hero";
			// Heroes are tagged Hero on layer 8; zombies use layer 13, which is the mask
			// PlayerController's attacks search.
			h.layer = 8;
			Capsule(h);
			PlayerController pc = h.AddComponent<PlayerController>();
			// All three heroes point at the same five control objects made above.
			pc.leftJoy = controls[0];
			pc.rightJoy = controls[1];
			pc.a1btn = controls[2];
			pc.a2btn = controls[3];
			pc.a3btn = controls[4];
			pc.grabTarget = Make.Obj("grabTarget", h.transform, new Vector3(0, 1.2f, 0.3f)).transform;
			gl.playerPrefabs[i] = h;
		}
		// Names and max life: plain and skeleton 20, ranger 15, combo and heavy 40, boss 200.
		ZombieController plain = Zombie("Zombie", 20), skeleton = Zombie("Skeleton", 20), ranger = Zombie("Ranger", 15),
			combo = Zombie("Combo", 40), heavy = Zombie("Heavy", 40), boss = Zombie("Boss", 200);
		// Five regular kinds; the boss stays out of this list and is only reachable through
		// bossPrefab.
		gl.zombiePrefabs = new GameObject[] { plain.gameObject, skeleton.gameObject, ranger.gameObject, combo.gameObject, heavy.gameObject };
		skeleton.isSkeleton = true;
		ranger.isRanger = true;
		// The ranger attacks from 6 units and fires arrow copies from arrowT, 1.4 up and 0.5
		// ahead.
		ranger.attackRange = 6;
		ranger.arrowPrefab = arrow.transform;
		ranger.arrowT = Make.Obj("arrowT", ranger.transform, new Vector3(0, 1.4f, 0.5f)).transform;
		combo.comboAttack = true;
		heavy.heavyAttack = true;
		boss.isBoss = true;
		boss.score = 100;
		Make.Add<HUDIndicator>("Indicator", boss.transform);
		gl.bossPrefab = boss.gameObject;
		gl.golemObj = Ally("Golem");
		gl.necroObj = Ally("Necro");
		gl.itemCoinPrefab = Item("Coin");
		gl.itemCoinPrefab.gameObject.AddComponent<CoinController>().dropClip = clip;
		gl.itemLifePrefab = Item("Life");
		gl.itemLifePrefab.gameObject.AddComponent<LifeController>();
		gl.itemDaggerPrefab = Weapon("Dagger", GameLogic.WeaponType.dagger);
		gl.itemAxePrefab = Weapon("Axe", GameLogic.WeaponType.axe);
		gl.itemBladePrefab = Weapon("Blade", GameLogic.WeaponType.blade);
		gl.itemBowPrefab = Weapon("Bow", GameLogic.WeaponType.bow);
		gl.itemStaffPrefab = Weapon("Staff", GameLogic.WeaponType.staff);

		game.SetActive(true);
		ui.SetActive(true);
	}

	/// <summary>A button on the layer that UICamera's mask names when it takes taps.</summary>
	static GameObject Button(string name, Transform parent, GameObject target, string functionName, int layer)
	{
		// Make.Button leaves the layer unset, so it is set here to decide which UICamera layer the
		// button answers on.
		GameObject go = Make.Button(name, parent, target, functionName);
		go.layer = layer;
		return go;
	}

	static GameObject Hidden(string name, Transform parent)
	{
		GameObject go = Make.Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Make.Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static UIRepeatProgressBar Bar(string name, Transform parent, int segmentValue)
	{
		// Segments are laid 40 units apart along x, at 0, 40, 80, 120 and 160.
		UIRepeatProgressBar bar = Make.Add<UIRepeatProgressBar>(name, parent);
		bar.segmentValue = segmentValue;
		bar.segments = new UISprite[5];
		for (int i = 0; i < 5; i++)
			bar.segments[i] = Make.Add<UISprite>("segment" + (i + 1), bar.transform, new Vector3(i * 40, 0, 0));
		return bar;
	}

	static UIButtonTween Tween(GameObject target)
	{
		target.AddComponent<UITweener>();
		UIButtonTween tween = target.AddComponent<UIButtonTween>();
		tween.tweenTarget = target;
		return tween;
	}

	static Transform SpawnGroup(string name, Transform parent, float sx, float sz)
	{
		Transform group = Make.Obj(name, parent).transform;
		for (int i = 0; i < 10; i++)
		{
			// The angles run from pi/40 to 19pi/40 (4.5 to 85.5 degrees) in 9-degree steps, so all
			// ten points lie inside one quarter of a radius-9 circle without touching the axes.
			// For example, i = 0 gives about (8.97, 0.71) before the signs sx and sz pick the
			// quadrant.
			double a = (i + 0.5) * System.Math.PI / 20;
			Make.Obj("point" + i, group, new Vector3(sx * 9 * (float)System.Math.Cos(a), 0, sz * 9 * (float)System.Math.Sin(a)));
		}
		return group;
	}

	static void Capsule(GameObject go)
	{
		CapsuleCollider c = go.AddComponent<CapsuleCollider>();
		// With center y 1 and height 2 the capsule spans y 0 to 2, so it stands on the object's
		// origin.
		c.center = new Vector3(0, 1, 0);
		c.radius = 0.3f;
		c.height = 2;
	}

	static void Trigger(GameObject go, Vector3 size)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.isTrigger = true;
		c.size = size;
	}

	static GameObject Effect(string name)
	{
		GameObject go = Make.Prefab(name);
		go.AddComponent<ParticleSystem>();
		return go;
	}

	static GameObject Fly(string name)
	{
		GameObject go = Make.Prefab(name);
		// The flying effect gets a coin object and two particle systems, light and star, as
		// children.
		CoinAdd fly = go.AddComponent<CoinAdd>();
		fly.coin = Make.Obj("coin", go.transform);
		fly.light = Make.Add<ParticleSystem>("light", go.transform);
		fly.star = Make.Add<ParticleSystem>("star", go.transform);
		return go;
	}

	static Transform Item(string name)
	{
		GameObject go = Make.Prefab(name);
		// Pickup triggers are 1.5 wide and deep and 1 high; the pickup component added later
		// reacts to a PlayerController entering.
		Trigger(go, new Vector3(1.5f, 1, 1.5f));
		return go.transform;
	}

	static Transform Weapon(string name, GameLogic.WeaponType type)
	{
		Transform t = Item(name);
		// A weapon is an Item with a WeaponController that carries its WeaponType.
		t.gameObject.AddComponent<WeaponController>().type = type;
		return t;
	}

	/// <summary>Spine with head and arms below it, as zombies and their ragdoll share them.</summary>
	static Transform[] Bones(Transform root)
	{
		// The spine sits 1.2 up, the head 0.5 above it, and the arms 0.3 up and 0.3 to each side.
		// The order spine, head, left arm, right arm is what Zombie indexes and what
		// Hackable.severables receives.
		Transform spine = Make.Obj("spine", root, new Vector3(0, 1.2f, 0)).transform;
		return new Transform[] { spine, Make.Obj("head", spine, new Vector3(0, 0.5f, 0)).transform,
			Make.Obj("lArm", spine, new Vector3(0.3f, 0.3f, 0)).transform, Make.Obj("rArm", spine, new Vector3(-0.3f, 0.3f, 0)).transform };
	}

	static ZombieController Zombie(string name, int life)
	{
		GameObject z = Make.Prefab(name);
		// Layer 13 is the layer mask PlayerController's Attack, Special and Torture search with
		// OverlapSphere.
		z.layer = 13;
		Capsule(z);
		z.AddComponent<NavMeshAgent>();
		z.AddComponent<Animator>().Play("Zombie.Run");
		ZombieController zc = z.AddComponent<ZombieController>();
		zc.maxLife = life;
		zc.iq = 60;
		Transform[] bones = Bones(z.transform);
		zc.spineT = bones[0];
		zc.headT = bones[1];
		zc.lArmT = bones[2];
		zc.rArmT = bones[3];
		// All four blood emitters are children of the spine; their offsets sit just short of the
		// head (0.4 against 0.5) and of the arms (0.25 against 0.3).
		zc.spineParticle = Make.Add<ParticleSystem>("spineBlood", bones[0]);
		zc.headParticle = Make.Add<ParticleSystem>("headBlood", bones[0], new Vector3(0, 0.4f, 0));
		zc.lArmParticle = Make.Add<ParticleSystem>("lArmBlood", bones[0], new Vector3(0.25f, 0.3f, 0));
		zc.rArmParticle = Make.Add<ParticleSystem>("rArmBlood", bones[0], new Vector3(-0.25f, 0.3f, 0));
		zc.attackT = Make.Obj("attackT", z.transform, new Vector3(0, 1, 0.6f)).transform;
		// The hand's trigger reaches a hero in attack range without touching the zombie's collider.
		zc.handTransform = Make.Obj("hand", z.transform, new Vector3(0, 1, 0.9f)).transform;
		GameObject grab = Make.Obj("handTrigger", zc.handTransform);
		Trigger(grab, new Vector3(0.3f, 0.3f, 0.3f));
		grab.AddComponent<ZombieHand>().zombie = zc;
		// All three blood effects share the one Blood prefab, and slash and bite share Slash.
		zc.bloodExp = zc.bloodBig = zc.bloodSmall = blood;
		zc.dieMudObj = mud;
		zc.zombieSlash = zc.zombieBite = slash;
		zc.slicePrefab = slice;
		// hitAudios and attackAudios are the same one-element array.
		zc.hitAudios = zc.attackAudios = new AudioClip[] { clip };
		zc.deathAudio = zc.heavyAttackAudio = zc.footAudio = zc.laughAudio = clip;
		Hackable hack = z.AddComponent<Hackable>();
		hack.severables = bones;
		hack.alternatePrefab = ragdoll.gameObject;
		return zc;
	}

	static GameObject Ally(string name)
	{
		GameObject a = Make.Prefab(name);
		a.AddComponent<NavMeshAgent>();
		// Allies start the Animator in Base Layer.Run; zombies use Zombie.Run.
		a.AddComponent<Animator>().Play("Base Layer.Run");
		AllyController ac = a.AddComponent<AllyController>();
		ac.attackT = Make.Obj("attackT", a.transform, new Vector3(0, 1, 0.8f)).transform;
		ac.handT = Make.Obj("handT", a.transform, new Vector3(0.4f, 1, 0.5f)).transform;
		ac.weaponT = Make.Obj("weaponT", a.transform, new Vector3(0.4f, 1.5f, 0.8f)).transform;
		ac.slash1 = ac.slash2 = ac.skill1 = slash;
		ac.attack1Clip = ac.attack2Clip = ac.skillClip = ac.roarClip = ac.laughClip = ac.stepClip = clip;
		return a;
	}
}
