/*
 * Drives one enemy that chases the object tagged "Hero" with a NavMeshAgent, chooses attacks by
 * which arms it still has, and takes damage that can sever limbs and ends in a timed death
 * sequence. Each Update caches the Animator's current and next state, and almost every decision is
 * gated on those cached state tags. Attack and Hit are cleared every LateUpdate, and Dead and Down
 * once the matching tagged state is reached, so each acts as a short pulse. Outgoing damage, grabs
 * and arrows go through the PlayerController found in Start and the shared pools, and kills are
 * reported to that controller's gameLogic.
 */
using UnityEngine;
using System.Collections;

public class ZombieController : MonoBehaviour
{
	public int maxLife;
	int currentLife;
	public int iq;
	public bool isBoss;
	public bool isSkeleton;
	public bool isRanger;
	public bool comboAttack;
	CapsuleCollider col;
	NavMeshAgent agent;
	Transform myT;
	PlayerController pc;
	Animator avatar;
	/// <summary>
	/// Both are read once per Update, so later checks, including hits arriving from other objects,
	/// see the state as of that read.
	/// </summary>
	AnimatorStateInfo state;
	AnimatorStateInfo nextState;
	Transform myTarget;
	/// <summary>
	/// Seconds until the next AI change: a new steering offset for ordinary zombies, or a Wonder
	/// cross-fade for skeletons.
	/// </summary>
	float aiTime;
	/// <summary>
	/// A sideways offset in the zombie's own space, added to the chase destination; zero means it
	/// heads straight at the target.
	/// </summary>
	Vector3 offset;
	bool noRightArm;
	bool noLeftArm;
	bool isDead;
	public Transform spineT;
	public Transform headT;
	public Transform lArmT;
	public Transform rArmT;
	public ParticleSystem spineParticle;
	public ParticleSystem headParticle;
	public ParticleSystem lArmParticle;
	public ParticleSystem rArmParticle;
	public Transform bloodExp;
	public Transform bloodBig;
	public Transform bloodSmall;
	public AudioClip[] hitAudios;
	public AudioClip deathAudio;
	public AudioClip[] attackAudios;
	public AudioClip heavyAttackAudio;
	public AudioClip footAudio;
	public AudioClip laughAudio;
	public bool heavyAttack;
	public Transform attackT;
	public Transform zombieSlash;
	public Transform zombieBite;
	public Transform handTransform;
	/// <summary>
	/// Set by EnableGrab and DisableGrab; it gates both the left-hand IK and whether StartGrab
	/// succeeds.
	/// </summary>
	bool canGrab;
	/// <summary>
	/// True from a successful StartGrab until Throw, so OnGrab and Throw do nothing for a cancelled
	/// grab.
	/// </summary>
	bool onGrab;
	bool dancing;
	public Transform dieMudObj;
	public GameObject slicePrefab;
	public Transform arrowPrefab;
	public Transform arrowT;
	public float attackRange = 1f;
	public float attackInterval = 2f;
	public int score = 20;
	bool canAttack = true;
	
	/// <summary>
	/// Velocity state for Mathf.SmoothDamp on Speed; it must persist between frames for the damping
	/// to work.
	/// </summary>
	float moveRef;
	float moveSmooth = 0.5f;
	
	void Start()
	{
		// A "Hero"-tagged object must exist when this runs, because the result is dereferenced at
		// once.
		myTarget = GameObject.FindWithTag("Hero").transform;
		pc = myTarget.GetComponent<PlayerController>();
		avatar = GetComponent<Animator>();
		col = GetComponent<CapsuleCollider>();
		myT = transform;
		agent = GetComponent<NavMeshAgent>();
		currentLife = maxLife;
		// Ordinary zombies start with aiTime 0 and pick an offset on their first frame; skeletons
		// wait 3 to 15 s before their first Wonder.
		if(isSkeleton)
		{
			aiTime = Random.Range(3f, 15f);
		}
		// Integer Random.Range excludes the maximum, so Walk is 0 to 3.
		avatar.SetInteger("Walk", Random.Range(0, 4));
	}
	
	public bool CanDoTorture()
	{
		// Uses the state cached in the last Update; it is false for bosses, combo enemies, the
		// dead, or any enemy that lost an arm.
		return !isDead && !isBoss && !comboAttack && !noRightArm && !noLeftArm && !state.IsTag("Down") && !state.IsTag("IgnoreAttack");
	}
	
	void Attack()
	{
		if(!canAttack)
		{
			return;
		}
		// Attacks only while running, and only when no Attack value is already pending this frame.
		if(state.IsTag("Run") && avatar.GetInteger("Attack") == 0)
		{
			AttackBasedOnBodyParts();
			canAttack = false;
			// Example: with attackInterval 2, the next attack is allowed after 1.5 to 2.5 s.
			Invoke("ResetCanAttack", attackInterval + Random.Range(-0.5f, 0.5f));
		}
	}
	
	void ResetCanAttack()
	{
		canAttack = true;
	}
	
	void AttackBasedOnBodyPartsBoss()
	{
		// Faces the target on the ground plane, keeping only the yaw.
		myT.LookAt(myTarget.position);
		myT.localEulerAngles = new Vector3(0f, myT.localEulerAngles.y, 0f);
		// Against a flying player, only 1 or 2 can be chosen; otherwise 1 to 3.
		if(pc.IsFlying())
		{
			avatar.SetInteger("Attack", Random.Range(1, 3));
		}
		else
		{
			avatar.SetInteger("Attack", Random.Range(1, 4));
		}
	}
	
	void AttackBasedOnBodyParts()
	{
		if(isBoss)
		{
			AttackBasedOnBodyPartsBoss();
			return;
		}
		if(comboAttack)
		{
			avatar.SetInteger("Attack", Random.Range(1, 4));
			return;
		}
		// Both arms give 1, or 5 or 6 when heavy; no left arm gives 2 or 5; no right arm gives 3
		// or 6; no arms gives 4. Heavy attacks play no clip here, and non-skeletons need at least
		// one attackAudios clip.
		if(noRightArm)
		{
			//can use left arm to attack
			if(noLeftArm)
			{
				//can only attack by biting
				avatar.SetInteger("Attack", 4);
				if(!isSkeleton)
				{
					AudioSource.PlayClipAtPoint(attackAudios[Random.Range(0, attackAudios.Length)], myT.position);
				}
			}
			else
			{
				if(ShouldDoHeavyAttack())
				{
					avatar.SetInteger("Attack", 6);
				}
				else
				{
					avatar.SetInteger("Attack", 3);
					if(!isSkeleton)
					{
						AudioSource.PlayClipAtPoint(attackAudios[Random.Range(0, attackAudios.Length)], myT.position);
					}
				}
			}
		}
		else if(noLeftArm)
		{
			if(ShouldDoHeavyAttack())
			{
				avatar.SetInteger("Attack", 5);
			}
			else
			{
				avatar.SetInteger("Attack", 2);
				if(!isSkeleton)
				{
					AudioSource.PlayClipAtPoint(attackAudios[Random.Range(0, attackAudios.Length)], myT.position);
				}
			}
		}
		else
		{
			//can use both arms and bite to attack
			if(ShouldDoHeavyAttack())
			{
				avatar.SetInteger("Attack", Random.Range(5, 7));
			}
			else
			{
				avatar.SetInteger("Attack", 1);
				if(!isSkeleton)
				{
					AudioSource.PlayClipAtPoint(attackAudios[Random.Range(0, attackAudios.Length)], myT.position);
				}
			}
		}
	}
	
	bool ShouldDoHeavyAttack()
	{
		// Example: with heavyAttack set, Random.value below 0.3 gives about a 30% heavy chance;
		// with it unset, never.
		return (Random.value < 0.3f) && heavyAttack;
	}
	
	void Update()
	{
		state = avatar.GetCurrentAnimatorStateInfo(0);
		nextState = avatar.GetNextAnimatorStateInfo(0);
		// Dead and Down are cleared as soon as the Animator is in the matching tagged state.
		if(state.IsTag("Dead"))
		{
			avatar.SetInteger("Dead", 0);
		}
		else if(isBoss && state.IsTag("Run"))
		{
			// CancelGrab, set by a failed StartGrab, is cleared only for bosses once they are back
			// in Run.
			avatar.SetBool("CancelGrab", false);
		}
		else if(state.IsTag("Down"))
		{
			avatar.SetInteger("Down", 0);
		}
		
		UpdateMovement();
	}
	
	void LateUpdate()
	{
		// The Animator evaluates between Update and LateUpdate, so clearing here makes each Attack
		// and Hit value last one frame.
		avatar.SetInteger("Attack", 0);
		//just to be safe, reset hit value as well
		avatar.SetInteger("Hit", 0);
	}
	
	void UpdateMovement()
	{
		if(isDead)
		{
			return;
		}
		else if(state.IsTag("Grab"))
		{
			// While grabbing, the agent is halted and neither the destination nor Speed is
			// updated.
			agent.Stop();
			return;
		}
		
		if(!isSkeleton)
		{
			if(aiTime <= 0)
			{
				// Example: iq 70 gives dumbness 0.3, so about 70% of the time the offset is zero
				// and otherwise x lies in -1.5 to 1.5; iq 100 always heads straight.
				float dumbness = (1f - (iq / 100f));
				if(Random.value > dumbness)
				{
					offset = Vector3.zero;
				}
				else
				{
					offset = new Vector3(Random.Range(-5 * dumbness, 5 * dumbness), 0, 0);
				}
				aiTime = Random.Range(3f, 15f);
			}
			else
			{
				aiTime -= Time.deltaTime;
			}
		}
		
		if(myTarget)
		{
			// Comparing squared distances avoids a square root; with attackRange 1, the zombie
			// attacks within 1 unit.
			if((myTarget.position - myT.position).sqrMagnitude <= attackRange * attackRange)
			{
				myT.LookAt(myTarget.position);
				myT.localEulerAngles = new Vector3(0f, myT.localEulerAngles.y, 0f);
				Attack();
				agent.Stop();
			}
			else if(isSkeleton && state.IsTag("Run"))
			{
				if(aiTime <= 0)
				{
					// Skeletons ignore the offset and instead cross-fade into Zombie.Wonder every
					// 3 to 15 s while running.
					avatar.CrossFade("Zombie.Wonder", 0.3f);
					aiTime = Random.Range(3f, 15f);
				}
				else
				{
					aiTime -= Time.deltaTime;
				}
				agent.SetDestination(myTarget.position);
			}
			else
			{
				// TransformDirection puts the offset in world space, so a positive x shifts the
				// goal to the zombie's right.
				agent.SetDestination(myTarget.position + myT.TransformDirection(offset));
			}
		}
		
		// Any non-Run state halts the agent and zeroes Speed at once; in Run, Speed eases toward
		// the agent's velocity over about moveSmooth seconds.
		if(!state.IsTag("Run"))
		{
			agent.Stop();
			avatar.SetFloat("Speed", 0f);
		}
		else
		{

			float currSpeed = avatar.GetFloat("Speed");
			float targetSpeed = agent.velocity.magnitude;
			currSpeed = Mathf.SmoothDamp(currSpeed, targetSpeed, ref moveRef, moveSmooth);
			avatar.SetFloat("Speed", currSpeed);
		}
	}
	
	void ApplyDamageBoss(int damage, float offset, int type, Task.Type task, bool critical, bool addValue, Transform lookT)
	{
		// Unlike ordinary enemies, bosses also ignore non-critical hits while in a Grab state.
		if(state.IsTag("IgnoreAttack") || state.IsTag("Down") || state.IsTag("Dead") || (state.IsTag("Grab") && !critical))
		{
			return;
		}
		if(addValue)
		{
			// Boss hits add 8 to the player's value; ordinary enemies add 2.
			pc.IncreaseA2ButtonValue(8);
		}
		
		if(dancing)
		{
			// A hit during a dance adds 250 damage and ends the dance at once, cancelling the
			// scheduled StopDance.
			damage += 250;
			CancelInvoke("StopDance");
			StopDance();
		}
		
		myT.LookAt(myTarget);
		myT.localEulerAngles = new Vector3(0f, myT.localEulerAngles.y, 0f);
		
		currentLife -= damage;
		// Blood spawns at spine height, jittered up to 0.2 vertically and pushed 0.5 forward.
		Vector3 bloodPosition = spineT.position + new Vector3(0f, Random.Range(-0.2f, 0.2f), 0f) + myT.TransformDirection(Vector3.forward * 0.5f);
		if(currentLife > 0)
		{
			// A zero or positive offset moves by -offset on z over offset seconds and sets Hit to
			// type; a negative one moves by offset over -offset seconds and sets Down. Example:
			// 0.4 is a 0.4 push over 0.4 s, and -1 is a push of 1 over 1 s plus a knockdown.
			if(offset >= 0)
			{
				AudioSource.PlayClipAtPoint(hitAudios[Random.Range(0, hitAudios.Length)], myT.position);
				iTween.MoveBy(gameObject, iTween.Hash("z", -offset, "time", offset));
				avatar.SetInteger("Hit", type);
				// The pool spawns the effect and schedules its return 3 s later in one statement.
				PoolManager.Pools["Blood"].Despawn(
					PoolManager.Pools["Blood"].Spawn(bloodBig, bloodPosition, myT.rotation), 3f);
			}
			else
			{
				AudioSource.PlayClipAtPoint(hitAudios[Random.Range(0, hitAudios.Length)], myT.position);
				iTween.MoveBy(gameObject, iTween.Hash("z", offset, "time", -offset));
				if(lookT)
				{
					// For knockdowns, lookT, when given, overrides the facing set above.
					myT.LookAt(lookT);
				}
				avatar.SetInteger("Down", 1);
				PoolManager.Pools["Blood"].Despawn(
					PoolManager.Pools["Blood"].Spawn(bloodExp, bloodPosition, myT.rotation), 3f);
			}
		}
		else
		{
			// The boss severs no limbs; its drops and score wait for ZombieBossDie.
			isDead = true;
			avatar.SetInteger("Dead", 1);
			StartCoroutine("ZombieBossDie");
			pc.gameLogic.ReportTask(task, 1);
		}
	}
	
	public void ApplyDamage(int damage, float offset, int type, Task.Type task, bool critical = false, bool addValue = false, Transform lookT = null)
	{
		if(isDead)
		{
			return;
		}
		if(isBoss)
		{
			ApplyDamageBoss(damage, offset, type, task, critical, addValue, lookT);
			return;
		}
		if(state.IsTag("IgnoreAttack") || state.IsTag("Down") || state.IsTag("Dead"))
		{
			return;
		}
		// Combo enemies cannot be hurt while in an Attack state.
		if(comboAttack && state.IsTag("Attack"))
		{
			return;
		}
		if(addValue && pc)
		{
			pc.IncreaseA2ButtonValue(2);
		}
		
		if(dancing)
		{
			damage += 250;
			CancelInvoke("StopDance");
			StopDance();
		}
		
		myT.LookAt(myTarget);
		myT.localEulerAngles = new Vector3(0f, myT.localEulerAngles.y, 0f);
		
		currentLife -= damage;
		if(currentLife > 0)
		{
			// Example: chance 0.05 severs the left arm, 0.15 the right, and anything above 0.2
			// neither; rangers and combo enemies are forced to 1 and never lose arms.
			float chance = Random.value;
			if(isRanger || comboAttack)
			{
				chance = 1f;
			}
			if(chance <= 0.1f)//left
			{
				// Each arm is severed at most once; the flag also changes attack choice and blocks
				// torture.
				if(!noLeftArm)
				{
					LimbHacker.instance.severByJoint(gameObject, lArmT.name, Random.Range(-1.5f, 0.5f));
					if(lArmParticle)
					{
						lArmParticle.Play();
						PoolManager.Pools["Blood"].Despawn(
							PoolManager.Pools["Blood"].Spawn(bloodBig, lArmParticle.transform.position, myT.rotation), 5f);
					}
					noLeftArm = true;
					pc.gameLogic.ReportTask(Task.Type.CutArm, 1);
				}
			}
			else if(chance <= 0.2f)//right
			{
				if(!noRightArm)
				{
					LimbHacker.instance.severByJoint(gameObject, rArmT.name, Random.Range(-1.5f, 0.5f));
					if(rArmParticle)
					{
						rArmParticle.Play();
						PoolManager.Pools["Blood"].Despawn(
							PoolManager.Pools["Blood"].Spawn(bloodBig, rArmParticle.transform.position, myT.rotation), 5f);
					}
					noRightArm = true;
					pc.gameLogic.ReportTask(Task.Type.CutArm, 1);
				}
			}
			// Ordinary enemies always use the small blood effect, for both Hit and Down reactions.
			Vector3 bloodPosition = spineT.position + new Vector3(0f, Random.Range(-0.2f, 0.2f), 0f);
			if(offset >= 0)
			{
				AudioSource.PlayClipAtPoint(hitAudios[Random.Range(0, hitAudios.Length)], myT.position);
				iTween.MoveBy(gameObject, iTween.Hash("z", -offset, "time", offset));
				avatar.SetInteger("Hit", type);
				PoolManager.Pools["Blood"].Despawn(PoolManager.Pools["Blood"].Spawn(bloodSmall, bloodPosition, myT.rotation), 3f);
			}
			else
			{
				AudioSource.PlayClipAtPoint(hitAudios[Random.Range(0, hitAudios.Length)], myT.position);
				iTween.MoveBy(gameObject, iTween.Hash("z", offset, "time", -offset));
				if(lookT)
				{
					myT.LookAt(lookT);
				}
				avatar.SetInteger("Down", 1);
				PoolManager.Pools["Blood"].Despawn(PoolManager.Pools["Blood"].Spawn(bloodSmall, bloodPosition, myT.rotation), 3f);
			}
		}
		else
		{
			// A kill cuts at the spine or takes the head with even odds; combo enemies lose both
			// arms and always take the head path.
			float chance = Random.value;
			if(comboAttack)
			{
				//decapitated
				chance = 1f;
				LimbHacker.instance.severByJoint(gameObject, lArmT.name, Random.Range(-1.5f, 0.5f));
				LimbHacker.instance.severByJoint(gameObject, rArmT.name, Random.Range(-1.5f, 0.5f));
			}
			if(chance <= 0.5f)
			{
				AudioSource.PlayClipAtPoint(deathAudio, myT.position);
				LimbHacker.instance.severByPoint(gameObject, spineT.position);
				if(spineParticle)
				{
					spineParticle.Play();
				}
				PoolManager.Pools["Blood"].Despawn(PoolManager.Pools["Blood"].Spawn(bloodExp, spineT.position, myT.rotation), 5f);
				pc.gameLogic.ReportTask(Task.Type.CutInTwo, 1);
			}
			else
			{
				AudioSource.PlayClipAtPoint(deathAudio, myT.position);
				LimbHacker.instance.severByJoint(gameObject, headT.name, 0f);
				if(headParticle)
				{
					headParticle.Play();
					PoolManager.Pools["Blood"].Despawn(
						PoolManager.Pools["Blood"].Spawn(bloodBig, headParticle.transform.position, myT.rotation), 5f);
				}
				pc.gameLogic.ReportTask(Task.Type.HeadChop, 1);
			}
			isDead = true;
			// Dead is 1 or 2.
			avatar.SetInteger("Dead", Random.Range(1, 3));
			StartCoroutine("ZombieDie");
			// The caller's task is reported in addition to the CutInTwo or HeadChop task above.
			pc.gameLogic.ReportTask(task, 1);
		}
	}
	
	IEnumerator ZombieBossDie()
	{
		// Removing the collider and clearing the path first stop collisions and movement during
		// the death animation.
		Destroy(col);
		agent.ResetPath();
		yield return new WaitForSeconds(4.0f);
		Destroy(agent);
		iTween.ShakePosition(gameObject, new Vector3(0.1f, 0.1f, 0.1f), 2f);
		yield return new WaitForSeconds(2.0f);
		AudioSource.PlayClipAtPoint(deathAudio, myT.position);
		ThinksquirrelSoftware.Utilities.CameraShake.Shake();
		PoolManager.Pools["Effects"].Despawn(PoolManager.Pools["Effects"].Spawn(
			dieMudObj, myT.position, Quaternion.identity), 8f);
		// Destroy takes effect at the end of the frame, so the position reads and reports below
		// still run.
		Destroy(gameObject);
		pc.gameLogic.SpawnItem(new Vector3(myT.position.x, 0.5f, myT.position.z), true);
		pc.gameLogic.EnemyDie();
		pc.gameLogic.ReportTask(Task.Type.TotalKills, 1);
		pc.gameLogic.ReportTask(Task.Type.BossKills, 1);
		// Example: score 20, multiplier 2 and scoreBonus 1.5 report 60; fractions are floored.
		pc.gameLogic.ReportTask(Task.Type.BestScore,
			Mathf.FloorToInt((score * pc.gameLogic.GetMultiplier()) * pc.gameLogic.scoreBonus));
	}
	
	IEnumerator ZombieDie()
	{
		// Kills, drops and score are reported at once; the agent goes at 2 s, the body sinks to y
		// -0.5 from 4 s, and the object is gone at 6 s.
		pc.gameLogic.EnemyDie();
		pc.gameLogic.SpawnItem(new Vector3(myT.position.x, 0.5f, myT.position.z), false);
		pc.gameLogic.ReportTask(Task.Type.TotalKills, 1);
		if(comboAttack)
		{
			// Combo enemies also count toward BossKills.
			pc.gameLogic.ReportTask(Task.Type.BossKills, 1);
		}
		pc.gameLogic.ReportTask(Task.Type.BestScore,
			Mathf.FloorToInt((score * pc.gameLogic.GetMultiplier()) * pc.gameLogic.scoreBonus));
		Destroy(col);
		agent.ResetPath();
		yield return new WaitForSeconds(2.0f);
		Destroy(agent);
		yield return new WaitForSeconds(2.0f);
		iTween.MoveTo(gameObject, iTween.Hash("y", -0.5f, "time", 2));
		PoolManager.Pools["Effects"].Despawn(PoolManager.Pools["Effects"].Spawn(dieMudObj, myT.position + new Vector3(0, 0.2f, 0), Quaternion.identity), 3f);
		yield return new WaitForSeconds(2.0f);
		Destroy(gameObject);
	}
	
	void SendDamage(int damage, int type, Transform p, bool critical = false, AudioClip clip = null)
	{
		if(isDead)
		{
			return;
		}
		// Type 1 hits test a 0.6 radius sphere at attackT and others 1.1, against layer 8 only;
		// any collider found there counts as a hit.
		Collider[] hits = Physics.OverlapSphere(attackT.position, (type == 1 ? 0.6f : 1.1f), 1 << 8);
		if(hits.Length > 0)
		{
			pc.ApplyDamage(damage, 0, type, myT.position, p, critical, clip);
		}
	}
	
	public void Dance()
	{
		dancing = true;
		avatar.SetBool("Dance", true);
		// The dance ends after 16 s unless a hit ends it first.
		Invoke("StopDance", 16f);//playtime
	}
	
	void StopDance()
	{
		dancing = false;
		avatar.SetBool("Dance", false);
	}
	
	public void Torture()
	{
		if(isDead)
		{
			return;
		}
		// Setting isDead first makes a repeated Torture, and any later hit, do nothing.
		isDead = true;
		pc.gameLogic.EnemyDie();
		pc.gameLogic.ReportTask(Task.Type.TotalKills, 1);
		pc.gameLogic.ReportTask(Task.Type.BestScore,
			Mathf.FloorToInt((score * pc.gameLogic.GetMultiplier()) * pc.gameLogic.scoreBonus));
		// The enemy is replaced by a slice object that is sent Fly, with no death animation and no
		// tasks beyond kills and score.
		GameObject tortureSlice = Instantiate(slicePrefab, myT.position, myT.rotation) as GameObject;
		tortureSlice.SendMessage("Fly");
		Destroy(gameObject);
	}
	
	void OnAnimatorIK()
	{
		// IK runs in the Grab state and during the transition into it, with the left-hand weight
		// taken from the GrabCurve parameter.
		if(state.IsName("Zombie.Grab") || nextState.IsName("Zombie.Grab"))
		{
			float goalWeight = avatar.GetFloat("GrabCurve");
			AvatarIKGoal goal = AvatarIKGoal.LeftHand;
			Vector3 handPosition = pc.GetGrabTarget().position;
			if(canGrab)
			{
				avatar.SetIKPosition(goal, handPosition);
				avatar.SetIKPositionWeight(goal, goalWeight);
			}
			else
			{
				// Without grab contact, the weight is forced to 0 and the animation's own hand
				// pose is left in place.
				avatar.SetIKPositionWeight(goal, 0);
			}
		}
	}
	
	public void EnableGrab()
	{
		// ZombieHand calls this when something enters its trigger.
		canGrab = true;
	}
	
	public void DisableGrab()
	{
		canGrab = false;
	}
	
	/// <summary>
	/// Skeleton slashes deal 4 (type 1) or 20 (type 2) as critical hits with a clip; skeleton bites
	/// deal 4, zombie hits 3 or 10, and zombie bites 3.
	/// </summary>
	void SkeletonAttack1()
	{
		SendDamage(4, 1, zombieSlash, true, attackAudios[Random.Range(0, attackAudios.Length)]);
	}
	
	void SkeletonAttack2()
	{
		SendDamage(20, 2, zombieSlash, true, attackAudios[Random.Range(0, attackAudios.Length)]);
	}
	
	void SkeletonShield()
	{
		SendDamage(20, 2, zombieSlash, true, heavyAttackAudio);
	}
	
	void SkeletonAttackBite()
	{
		SendDamage(4, 1, zombieBite);
	}
	
	void ZombieAttack1()
	{
		SendDamage(3, 1, zombieSlash);
	}
	
	void ZombieAttack2()
	{
		SendDamage(10, 2, zombieSlash);
	}
	
	void ZombieAttackBite()
	{
		SendDamage(3, 1, zombieBite);
	}
	
	void ZombieAttackRoar()
	{
		AudioSource.PlayClipAtPoint(heavyAttackAudio, myT.position);
	}
	
	void BossAttackStart()
	{
		// Lunges 1 unit on z over 0.6 s.
		iTween.MoveBy(gameObject, iTween.Hash("z", 1f, "time", 0.6f));
		AudioSource.PlayClipAtPoint(heavyAttackAudio, myT.position);
	}
	
	void BossAttack()
	{
		SendDamage(10, 2, zombieSlash, true);
	}
	
	void OnFootstep()
	{
		AudioSource.PlayClipAtPoint(footAudio, myT.position);
	}
	
	void BossDown()
	{
		ThinksquirrelSoftware.Utilities.CameraShake.Shake();
	}
	
	void BossDieStart()
	{
		spineParticle.Play();
		headParticle.Play();
	}
	
	void BossDie()
	{
		ThinksquirrelSoftware.Utilities.CameraShake.Shake();
	}
	
	void StartGrab()
	{
		if(isDead)
		{
			return;
		}
		// Both the hand contact and the player must allow the grab; otherwise CancelGrab is set on
		// the Animator.
		if(canGrab && pc.CanGrab())
		{
			onGrab = true;
			pc.StartGrab(myT);
		}
		else
		{
			avatar.SetBool("CancelGrab", true);
		}
	}
	
	void OnGrab()
	{
		if(onGrab)
		{
			pc.OnGrab(handTransform);
		}
	}
	
	void Throw()
	{
		if(onGrab)
		{
			// The player is thrown along the zombie's forward direction, and the grab ends.
			pc.Throw(myT.TransformDirection(Vector3.forward));
			onGrab = false;
		}
	}
	
	void DrawArrow()
	{
		myT.LookAt(myTarget.position);
		myT.localEulerAngles = new Vector3(0f, myT.localEulerAngles.y, 0f);
	}
	
	void ReleaseArrow()
	{
		myT.LookAt(myTarget.position);
		myT.localEulerAngles = new Vector3(0f, myT.localEulerAngles.y, 0f);
		// Arrows come from the Effects pool, start at arrowT and are given the zombie's forward
		// direction and 5.
		Transform t = PoolManager.Pools["Effects"].Spawn(arrowPrefab, arrowT.position, Quaternion.identity);
		t.GetComponent<EnemyArrow>().SetMove(myT.TransformDirection(Vector3.forward), 5);
	}
	
	void Laugh()
	{
		AudioSource.PlayClipAtPoint(laughAudio, myT.position);
	}
}
