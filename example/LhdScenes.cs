/*
 * Builds the two limb-hacking demo scenes in code. Each method makes a camera tagged MainCamera,
 * the controllers, and bodies whose bones come from Body, which chains Bone boxes into a humanoid.
 * LHD1 keeps its victim as a prefab for LHD1Main. LHD2 places two enemies in the scene, one driven
 * by legacy clips and one by an Animator; each holds a droppable gun in its right hand and walks
 * toward a Destructor trigger.
 */
using UnityEngine;

/// <summary>
/// The limb hacker's two demo scenes: LHD1 previews and makes cuts on a victim, LHD2 shoots two
/// walking enemies with a sniper rifle.
/// </summary>
public static class LhdScenes
{
	public static void LHD1()
	{
		GameObject victim = Make.Prefab("Victim");
		victim.AddComponent<Hackable>();
		Body(victim.transform);
		Camera cam = Make.Add<Camera>("Camera");
		cam.tag = "MainCamera";
		// The camera's look target is a Pivot 1.5 above the origin.
		cam.gameObject.AddComponent<LHD1CameraLook>().target = Make.Obj("Pivot", null, new Vector3(0f, 1.5f, 0f)).transform;
		LHD1Main main = Make.Add<LHD1Main>("Main");
		main.target = Make.Obj("Marker", null, new Vector3(-0.4f, 2f, 0f)).transform;
		main.sliceDescription = Make.Add<TextMesh>("Description", null, new Vector3(-4f, 4f, 0f));
		main.victimPositioner = Make.Obj("VictimPositioner").transform;
		main.victimPrefab = victim;
		// The Slice button sends SliceNow to Main.
		main.HideWithoutSliceable = new GameObject[] { main.target.gameObject, Make.Button("Slice", null, main.gameObject, "SliceNow") };
		// Hidden until LHD1Main.Update has a victim to show them for.
		foreach (GameObject hideable in main.HideWithoutSliceable)
			hideable.SetActive(false);
	}

	public static void LHD2()
	{
		Camera cam = Make.Add<Camera>("Camera", null, new Vector3(0f, 6f, -12f));
		cam.tag = "MainCamera";
		cam.gameObject.AddComponent<LHD2CameraLook>();
		// The rifle is a child of the camera, held to the right, below and ahead of it.
		LHD2SniperRifle rifle = Make.Add<LHD2SniperRifle>("Rifle", cam.transform, new Vector3(0.3f, -0.3f, 0.5f));
		rifle.camera = cam;
		Make.Add<LHD2ScopeOverlay>("Scope");
		// A 30-wide trigger box 16 units along +z; each enemy's LHD2DieOnEncounter gets a
		// reference to it.
		BoxCollider destructor = Make.Add<BoxCollider>("Destructor", null, new Vector3(0f, 0f, 16f));
		destructor.size = new Vector3(30f, 10f, 4f);
		destructor.isTrigger = true;
		for (int i = 0; i < 2; i++)
		{
			// i * 6 - 3 places the two enemies at x = -3 and x = 3.
			GameObject enemy = Make.Obj(i == 0 ? "Enemy" : "EnemyMechanim", null, new Vector3(i * 6f - 3f, 0f, 0f));
			enemy.AddComponent<Animation>();
			if (i == 0)
			{
				LHD2Enemy legacy = enemy.AddComponent<LHD2Enemy>();
				legacy.walkClip = new AnimationClip { name = "walk" };
				legacy.runClip = new AnimationClip { name = "run" };
				legacy.hurtClip = new AnimationClip { name = "hurt" };
			}
			else
			{
				enemy.AddComponent<Animator>();
				enemy.AddComponent<LHD2AnimationImportHack>();
				enemy.AddComponent<LHD2EnemyMechanim>();
			}
			enemy.AddComponent<Hackable>();
			enemy.AddComponent<LHD2GunshotListener>();
			enemy.AddComponent<LHD2DieOnEncounter>().destructor = destructor;
			// Body returns the right hand, so the gun hangs from it.
			Make.Add<LHD2Droppable>("Gun", Body(enemy.transform));
		}
		GameObject laser = Make.Obj("Laser");
		laser.AddComponent<LineRenderer>();
		laser.AddComponent<LHD2GunshotListener>();
		LHD2LaserController controller = laser.AddComponent<LHD2LaserController>();
		controller.associatedWeapon = rifle.gameObject;
		controller.burstPrefab = Make.Prefab("Burst").AddComponent<ParticleSystem>();
		laser.AddComponent<LHD2LaserRenderer>();
		LHD2GunSound sound = Make.Add<LHD2GunSound>("GunSound");
		sound.gameObject.AddComponent<LHD2GunshotListener>();
		sound.impactClip = new AudioClip { name = "impact" };
		sound.emissionClip = new AudioClip { name = "emission" };
		AudioSource music = Make.Add<AudioSource>("Music");
		music.clip = new AudioClip { name = "music" };
		music.gameObject.AddComponent<LHD2PersistentMusic>();
		Make.Add<LHD2Resetter>("Resetter");
	}

	static Transform Bone(string name, Transform parent, float x, float y)
	{
		GameObject bone = Make.Obj(name, parent, new Vector3(x, y, 0f));
		// Every bone gets a 0.3 box collider.
		bone.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
		return bone.transform;
	}

	/// <summary>
	/// A humanoid skeleton facing +z, feet on the floor; returns the right hand.
	/// </summary>
	static Transform Body(Transform root)
	{
		// The hips sit at y 1, the spine at 1.5 and the head at 2.1. Each leg starts at 0.9, and
		// shin and foot go down 0.45 each, so the feet end at y 0. Each arm starts at 1.9, and the
		// hand ends 0.9 out to the side.
		Transform hips = Bone("Hips", root, 0f, 1f), spine = Bone("Spine", hips, 0f, 0.5f), hand = null;
		Bone("Head", spine, 0f, 0.6f);
		// i is -1 then 1, so the left side is built first, and hand is left holding the right hand
		// when the loop ends.
		for (int i = -1; i < 2; i += 2)
		{
			string side = i < 0 ? "Left" : "Right";
			hand = Bone(side + "Hand", Bone(side + "Forearm", Bone(side + "Arm", spine, 0.25f * i, 0.4f), 0.35f * i, 0f), 0.3f * i, 0f);
			Bone(side + "Foot", Bone(side + "Shin", Bone(side + "Leg", hips, 0.15f * i, -0.1f), 0f, -0.45f), 0f, -0.45f);
		}
		return hand;
	}
}
