/*
 * Tests for the two limb-hacking demo scenes and for LimbHacker's determineSlice and severByJoint
 * on small hand-built bone trees. Scene tests load LHD1 or LHD2 with Host.Build and drive them
 * with host commands. The other tests clear the world with Engine.Reset, build objects by hand,
 * and call Engine.Frame after severing so that removals and detachments take effect before the
 * checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LhdTests
{
	/// <summary>
	/// Returns the first active object with the name, or null.
	/// </summary>
	static GameObject Obj(string name)
	{
		return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	/// <summary>
	/// Each bone sits one unit above its parent locally, so nested calls stack a chain upward.
	/// </summary>
	static Transform Bone(string name, Transform parent)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.localPosition = Vector3.up;
		return t;
	}

	/// <summary>
	/// The root's own name comes first, followed by its children in hierarchy order.
	/// </summary>
	static string Names(GameObject go)
	{
		return string.Join(" ", go.GetComponentsInChildren<Transform>().Select(t => t.name));
	}

	[Fact]
	public void Lhd1PreviewsSlicesRespawnsAndOrbits()
	{
		Host.Build("LHD1");
		Host.Run("wait 1");
		GameObject victim = Obj("Victim(Clone)");
		// LHD1 first previews a cut of LeftArm at an angle.
		Assert.Contains("\"LeftArm at 33.69", Host.Look("Description"));
		Host.Run("click Slice");
		Host.Run("wait 0.1");
		Assert.Contains("\"Will not slice\"", Host.Look("Description"));
		// After Slice the arm is detached and the marker and slice objects are hidden.
		Assert.Null(Obj("LeftArm").transform.parent);
		Assert.Equal("", Host.Look("Marker") + Host.Look("Slice"));
		Host.Run("wait 4");
		// After 4 seconds the victim is replaced by a fresh, hackable one, and the preview and
		// markers return.
		Assert.True(victim == null);
		Assert.NotNull(Obj("Victim(Clone)").GetComponent<Hackable>());
		Assert.Contains("\"LeftArm at 33.69", Host.Look("Description"));
		Assert.Equal("Marker (-0.4, 2, 0)\nSlice (0, 0, 0)\n", Host.Look("Marker") + Host.Look("Slice"));
		Assert.Equal("Camera (0, 1.5, -10)\n", Host.Look("Camera"));
		Host.Run("mouse 512 384 down");
		Host.Run("mouse 768 384");
		// Dragging 256 pixels right orbits the camera 45 degrees around the 10 unit radius: 10 ×
		// sin 45° ≈ 7.07, with the height kept at 1.5.
		Assert.Equal("Camera (-7.07, 1.5, -7.07)\n", Host.Look("Camera"));
		Host.Build("LHD1");
		// A rebuilt scene with the camera pitched -10 degrees shows that the orbit takes the pitch
		// into account.
		Obj("Camera").transform.rotation = Quaternion.Euler(-10, 0, 0);
		Host.Run("mouse 512 384 down");
		Host.Run("mouse 768 384");
		Assert.Equal("Camera (-6.96, -0.24, -6.96)\n", Host.Look("Camera"));
	}

	[Fact]
	public void Lhd2ShotSeversDropsPanicsAndResets()
	{
		Host.Build("LHD2");
		Host.Run("wait 1");
		GameObject enemy = Obj("Enemy"), mech = Obj("EnemyMechanim"), music = Obj("Music"), resetter = Obj("Resetter");
		Transform gun = enemy.GetComponentsInChildren<LHD2Droppable>()[0].transform;
		// The click aims the laser at Enemy. It bursts, drops Enemy's gun, cuts off a forearm and
		// removes Enemy's Hackable.
		Host.Run("mouse 486 249 down");
		Assert.True(Obj("Laser").GetComponent<LineRenderer>().enabled);
		Assert.NotEqual("", Host.Look("Burst(Clone)"));
		Assert.Null(gun.parent);
		Assert.True(enemy.GetComponent<Hackable>() == null);
		// EnemyMechanim keeps its Hackable and its droppable gun.
		Assert.NotNull(mech.GetComponent<Hackable>());
		Assert.Contains(Engine.Objects, g => g.name == "LeftForearm" && g.transform.parent == null);
		Assert.NotNull(mech.GetComponentsInChildren<LHD2Droppable>()[0].transform.parent);
		Host.Run("wait 1.5");
		Assert.Equal(0f, gun.position.y, 2);
		float z0 = enemy.transform.position.z, z1 = mech.transform.position.z;
		Host.Run("wait 0.5");
		// Both enemies move about 1 unit along z in half a second.
		Assert.Equal(1f, enemy.transform.position.z - z0, 1);
		Assert.Equal(1f, mech.transform.position.z - z1, 1);
		int idle = 0;
		// Steps in half-second waits, at most 40 of them, until the resetter is gone. idle counts
		// the consecutive steps with no Hackable anywhere, and at least 5 such steps, 2.5 seconds,
		// must come before the reset.
		for (int i = 0; i < 40 && resetter != null; i++)
		{
			idle = UnityEngine.Object.FindObjectOfType(typeof(Hackable)) == null ? idle + 1 : 0;
			Host.Run("wait 0.5");
		}
		Assert.True(resetter == null);
		Assert.True(idle >= 5);
		Assert.NotNull(Obj("Enemy").GetComponent<Hackable>());
		// After the reset Enemy is hackable again, and exactly one Music object remains, the same
		// one as before.
		Assert.Same(music, Engine.Objects.Single(g => g.name == "Music"));
	}

	[Fact]
	public void DetermineSliceWithoutJointsIsFalse()
	{
		Engine.Reset();
		Hackable h = new GameObject("Lone").AddComponent<Hackable>();
		string part = null;
		float angle = 0f;
		// An object with no joints yields false and leaves part unset.
		Assert.False(LimbHacker.instance.determineSlice(h, Vector3.zero, ref part, ref angle));
		Assert.Null(part);
	}

	[Fact]
	public void SeverByJointSplitsKnownJointAndSpendsVictim()
	{
		Engine.Reset();
		GameObject body = new GameObject("Body");
		body.AddComponent<Hackable>();
		Transform arm = Bone("Arm", Bone("Spine", body.transform));
		// An unknown joint returns an empty array and leaves the body hackable.
		Assert.Empty(LimbHacker.instance.severByJoint(body, "Tail", 0f));
		Engine.Frame(1 / 30f);
		Assert.NotNull(body.GetComponent<Hackable>());
		GameObject[] r = LimbHacker.instance.severByJoint(body, "Arm", 0f);
		Engine.Frame(1 / 30f);
		// A known joint returns the body and then the severed bone. The arm is detached and, after
		// a frame, the body has lost its Hackable and keeps only Spine.
		Assert.Equal(new[] { body, arm.gameObject }, r);
		Assert.Null(arm.parent);
		Assert.True(body != null && body.GetComponent<Hackable>() == null);
		Assert.Equal("Body Spine", Names(body));
	}

	[Fact]
	public void SeverByJointClonesTrimmedAlternate()
	{
		Engine.Reset();
		GameObject body = new GameObject("Body"), doll = new GameObject("Doll");
		foreach (GameObject g in new[] { body, doll })
		{
			Transform spine = Bone("Spine", g.transform);
			Bone("Hand", Bone("Arm", spine));
			Bone("Leg", g.transform);
		}
		// With an alternate prefab, the severed piece is a clone of the doll trimmed to the Spine,
		// Arm, Hand path.
		body.AddComponent<Hackable>().alternatePrefab = doll;
		GameObject[] r = LimbHacker.instance.severByJoint(body, "Arm", 0f);
		Engine.Frame(1 / 30f);
		Assert.Equal("Doll(Clone) Spine Arm Hand", Names(r[1]));
		// The body loses its Arm subtree but keeps Leg, and the doll itself is left whole.
		Assert.Equal("Body Spine Leg", Names(body));
		Assert.Equal("Doll Spine Arm Hand Leg", Names(doll));
	}
}
