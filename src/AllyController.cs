/*
 * Drives an AI companion that follows the object tagged "Hero" and fights colliders on layer 13. A
 * coroutine picks a target once per second, and Update feeds the cached animator state to the
 * movement and attack logic. Attacks only start an animation. Animation events such as
 * GolemAttack1 or NecroSkill then call SendDamage or apply area damage, spawn pooled slash effects
 * and play clips. A canAttack flag, restored by a delayed Invoke, spaces the attacks out.
 */
using UnityEngine;
using System.Collections;
using ThinksquirrelSoftware.Utilities;

public class AllyController : MonoBehaviour
{
	NavMeshAgent agent;
	Transform myT, playerT;
	PlayerController pc;
	Animator avatar;
	/// <summary>
	/// Refreshed at the start of every Update, so Search and Attack read the state from the latest
	/// frame.
	/// </summary>
	AnimatorStateInfo state, nextState;
	
	Transform myTarget;
	public Transform attackT, handT, weaponT, slash1, slash2, skill1;
	
	public AudioClip attack1Clip, attack2Clip, skillClip, roarClip, laughClip, stepClip;
	public float attackRange = 1, skillRange = 2, attackInterval = 2;
	/// <summary>
	/// moveRef is the SmoothDamp velocity carried between frames, and moveSmooth is the smoothing
	/// time in seconds.
	/// </summary>
	float moveRef, moveSmooth = 0.5f;
	bool canAttack = true;

	void Start ()
	{
		agent = GetComponent<NavMeshAgent>();
		myT = transform;
		playerT = GameObject.FindWithTag("Hero").transform;
		pc = playerT.GetComponent<PlayerController>();
		avatar = GetComponent<Animator>();
		
		// Search loops for the object's whole lifetime, one pass per second.
		StartCoroutine("Search");
	}
	
	IEnumerator Search ()
	{
		while (true)
		{
			// The target is cleared on every pass, so an enemy is kept only while the next query
			// still finds it.
			myTarget = null;
			// 36 is 6 squared: beyond 6 units the ally walks back to the player and ignores
			// enemies.
			if ((playerT.position - myT.position).sqrMagnitude > 36)
				agent.SetDestination(playerT.position);
			else
			{
				// Takes the first collider the query returns within 4 units, which is not
				// necessarily the nearest.
				Collider[] cs = Physics.OverlapSphere(myT.position, 4, 1 << 13);
				if (cs.Length > 0)
					myTarget = cs[0].transform;
				else if (Random.value < 0.1f && state.IsName("Base Layer.Idle"))
					avatar.CrossFade("Base Layer.Search", 0.2f);
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	void Update ()
	{
		state = avatar.GetCurrentAnimatorStateInfo(0);
		nextState = avatar.GetNextAnimatorStateInfo(0);
		
		UpdateMovement();
	}
	
	void UpdateMovement ()
	{
		if (myTarget)
		{
			if ((myTarget.position - myT.position).sqrMagnitude <= attackRange * attackRange)
			{
				myT.LookAt(myTarget.position);
				// Keeps only the yaw, so the ally turns about the vertical axis without tilting.
				myT.localEulerAngles = new Vector3(0, myT.localEulerAngles.y ,0);
				Attack();
				agent.Stop();
			}
			else
			{
				agent.SetDestination(myTarget.position);
			}
		}
		
		// Any state not tagged Run halts the agent, so attacks and idles never slide.
		if (!state.IsTag("Run"))
		{
			agent.Stop();
			avatar.SetFloat("Speed", 0f);
		}
		else
		{
			float currSpeed = avatar.GetFloat("Speed");
			float targetSpeed = agent.velocity.magnitude;
			// With Speed 0 and an agent velocity of 3, Speed eases toward 3 over roughly 0.5
			// seconds.
			currSpeed = Mathf.SmoothDamp(currSpeed, targetSpeed, ref moveRef, moveSmooth);
			avatar.SetFloat("Speed", currSpeed);
		}
	}
	
	void Attack ()
	{
		if (!canAttack)
			return;
		
		// Attacks start only from a Run-tagged state; Random.value above 0.2 gives Attack (about
		// 80%), otherwise Skill.
		if (state.IsTag("Run"))
		{
			if (Random.value > 0.2f)
				avatar.CrossFade("Base Layer.Attack", 0.05f);
			else
				avatar.CrossFade("Base Layer.Skill", 0.05f);
			
			canAttack = false;
			// With the default attackInterval, no new attack can start for 2 seconds.
			Invoke("ResetCanAttack", attackInterval);
		}
	}
	
	void ResetCanAttack ()
	{
		canAttack = true;
	}
	
	/// <summary>
	/// Damages every layer-13 collider within range of attackT. The effect, clip and facing use
	/// only the first hit. A miss crossfades back to Idle.
	/// </summary>
	void SendDamage (Transform p, int damage, float range, float offset, int directionType, Task.Type task)
	{
		Collider[] cs = Physics.OverlapSphere(attackT.position, range, 1 << 13);
		if (cs.Length > 0)
		{
			foreach (Collider per in cs)
			{
				ZombieController zc = per.GetComponent<ZombieController>();
				zc.ApplyDamage(damage, offset, directionType, task, false, false, myT);
			}
			
			if (p)
			{
				AddSlashParticle(p, cs[0].transform.position + new Vector3(0f, Random.Range(1.1f, 1.4f), 0f), 1);
				AudioSource.PlayClipAtPoint(attack1Clip, myT.position);
			}
			
			myT.LookAt(cs[0].transform.position);
			myT.localEulerAngles = new Vector3(0, myT.localEulerAngles.y ,0);
		}
		else
			avatar.CrossFade("Base Layer.Idle", 0.1f);
	}
	
	public void AddSlashParticle (Transform t, Vector3 pos, float time = 1)
	{
		// The pooled effect is scheduled to return to the pool after time seconds.
		if (t)
			PoolManager.Pools["Slash"].Despawn(PoolManager.Pools["Slash"].Spawn(t, pos, myT.rotation), time);
	}
	
	// event
	void GolemAttack1 ()
	{
		// Integer Random.Range excludes the upper bound, so directionType is 1 or 2.
		SendDamage(slash1, 15, attackRange, 0, Random.Range(1, 3), Task.Type.AllyKills);
	}
	
	void GolemAttack2 ()
	{
		SendDamage(slash2, 30, attackRange, -1f, 1, Task.Type.AllyKills);
	}
	
	void NecroAttack1 ()
	{
		SendDamage(slash1, 15, attackRange, 0, Random.Range(1, 3), Task.Type.AllyKills);
	}
	
	void NecroAttack2 ()
	{
		// Passing null skips the effect and clip in SendDamage, so they are played here at the
		// hand instead.
		SendDamage(null, 30, attackRange, -1f, 1, Task.Type.AllyKills);
		AddSlashParticle(slash2, handT.position, 3);
		AudioSource.PlayClipAtPoint(attack2Clip, myT.position);
	}
	
	void GolemSkill ()
	{
		CameraShake.Shake();
		// The height is fixed at 0.2 so the effect sits near the ground under the hand.
		AddSlashParticle(skill1, new Vector3(handT.position.x, 0.2f, handT.position.z), 4);
		AudioSource.PlayClipAtPoint(skillClip, myT.position);
		
		// Unlike SendDamage, this neither turns the ally nor falls back to Idle when nothing is
		// hit.
		Collider[] cs = Physics.OverlapSphere(attackT.position, skillRange, 1 << 13);
		if (cs.Length > 0)
		{
			foreach (Collider per in cs)
			{
				ZombieController zc = per.GetComponent<ZombieController>();
				zc.ApplyDamage(40, -1f, 1, Task.Type.AllyKills, false, false, myT);
			}
		}
	}
	
	void Laugh ()
	{
		AudioSource.PlayClipAtPoint(laughClip, myT.position);
	}
	
	void Roar ()
	{
		AudioSource.PlayClipAtPoint(roarClip, myT.position);
	}
	
	void NecroSkill ()
	{
		CameraShake.Shake();
		AddSlashParticle(skill1, weaponT.position, 4);
		AudioSource.PlayClipAtPoint(skillClip, myT.position);
		SendDamage(null, 60, 2, -2, 1, Task.Type.AllyKills);
	}
	
	void OnFoot ()
	{
		// Animation-event callback; it plays the footstep clip at the ally's position.
		AudioSource.PlayClipAtPoint(stepClip, myT.position);
	}
}
