/*
 * Drives the hero. Update moves it from the axes and starts Attack, Special or Torture on a button
 * press, each only while the matching on-screen control is active, and does nothing while the hero
 * is held, flying or the game is over. Damage, pickups and boosts come in through public methods
 * that change life or speed and call back into GameLogic for the HUD, streaks and game over. Grab
 * state lives in isHeld and isFlying: StartGrab sets isHeld, Throw swaps it for isFlying, and
 * Land, the tween's oncomplete, clears isFlying.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public GameLogic gameLogic;
	public int maxLife = 60;
	int life;
	
	/// <summary>
	/// weapon0damage is the fallback used when defaultWeapon matches none of the cases in
	/// WeaponDamage.
	/// </summary>
	public float weapon0damage = 1;
	public float weapon1damage = 1;
	public float weapon2damage = 1;
	public float weapon3damage = 1;
	public float weapon4damage = 1;
	public float weapon5damage = 1;
	
	public Transform leftJoy;
	public Transform rightJoy;
	public Transform a1btn;
	public Transform a2btn;
	public Transform a3btn;
	public Transform grabTarget;
	
	public float speed = 4f;
	public float damage = 10f;
	public float attackRange = 1.5f;
	public int controllerType;
	
	Transform myT;
	int a2Value;
	int tortureAttacks;
	bool isHeld;
	bool isFlying;
	
	void Awake()
	{
		myT = transform;
		life = maxLife;
	}
	
	void Update()
	{
		if(gameLogic.isGameOver() || isHeld || isFlying)
		{
			return;
		}
		if(leftJoy.gameObject.activeInHierarchy)
		{
			Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
			if(move != Vector3.zero)
			{
				// ClampMapPos keeps the hero inside the map, and the hero turns to face the
				// direction it moves.
				myT.position = gameLogic.ClampMapPos(myT.position + move * speed * Time.deltaTime);
				myT.rotation = Quaternion.LookRotation(move);
			}
		}
		if(Input.GetButtonDown("Fire1") && a1btn.gameObject.activeInHierarchy)
		{
			Attack();
		}
		if(Input.GetButtonDown("Fire2") && a2btn.gameObject.activeInHierarchy)
		{
			Special();
		}
		if(Input.GetButtonDown("Fire3") && a3btn.gameObject.activeInHierarchy)
		{
			Torture();
		}
	}
	
	float WeaponDamage()
	{
		switch(gameLogic.defaultWeapon)
		{
		case GameLogic.WeaponType.dagger: return weapon1damage;
		case GameLogic.WeaponType.bow: return weapon2damage;
		case GameLogic.WeaponType.axe: return weapon3damage;
		case GameLogic.WeaponType.staff: return weapon4damage;
		case GameLogic.WeaponType.blade: return weapon5damage;
		}
		return weapon0damage;
	}
	
	void Attack()
	{
		// Every zombie on layer 13 within attackRange is hit, and each one adds a streak. Damage
		// is rounded, so 10 × 1.25 = 12.5 becomes 12 under RoundToInt's round-to-even.
		foreach(Collider c in Physics.OverlapSphere(myT.position, attackRange, 1 << 13))
		{
			c.GetComponent<ZombieController>().ApplyDamage(Mathf.RoundToInt(damage * WeaponDamage()), 0.3f, 1, Task.Type.HeroKills, false, true, myT);
			gameLogic.AddStreak();
		}
	}
	
	public void IncreaseA2ButtonValue(int v)
	{
		// The charge stays within 0 to 100, and Special needs exactly 100.
		a2Value = Mathf.Clamp(a2Value + v, 0, 100);
	}
	
	void Special()
	{
		if(a2Value < 100)
		{
			return;
		}
		foreach(Collider c in Physics.OverlapSphere(myT.position, 5f, 1 << 13))
		{
			c.GetComponent<ZombieController>().Dance();
		}
		// The charge is spent even when no zombie was in range.
		a2Value = 0;
	}
	
	public void NextTortureAttack()
	{
		// Torture charges stack, and the mark stays shown until the last one is used.
		tortureAttacks++;
		gameLogic.ShowTortureMark(true);
	}
	
	void Torture()
	{
		if(tortureAttacks == 0)
		{
			return;
		}
		ZombieController target = null;
		float best = 0f;
		foreach(Collider c in Physics.OverlapSphere(myT.position, attackRange, 1 << 13))
		{
			ZombieController zc = c.GetComponent<ZombieController>();
			// Squared distance is enough to find the nearest zombie.
			float d = (c.transform.position - myT.position).sqrMagnitude;
			if(zc.CanDoTorture() && (target == null || d < best))
			{
				target = zc;
				best = d;
			}
		}
		// With no zombie that can be tortured nearby, the charge is kept.
		if(target == null)
		{
			return;
		}
		target.Torture();
		tortureAttacks--;
		if(tortureAttacks == 0)
		{
			gameLogic.ShowTortureMark(false);
		}
	}
	
	public void ApplyDamage(int damage, float offset, int type, Vector3 pos, Transform p, bool critical, AudioClip clip)
	{
		if(gameLogic.isGameOver())
		{
			return;
		}
		// A hit of 8 on a hero with 5 life clamps to 0; a negative damage heals, but never above
		// maxLife.
		life = Mathf.Clamp(life - damage, 0, maxLife);
		myT.LookAt(pos);
		// Only the yaw is kept, so facing the hit source never tilts the hero.
		myT.localEulerAngles = new Vector3(0f, myT.localEulerAngles.y, 0f);
		if(p)
		{
			// The slash effect is spawned at the hero and despawned after 1 second.
			PoolManager.Pools["Slash"].Despawn(PoolManager.Pools["Slash"].Spawn(p, myT.position, myT.rotation), 1f);
		}
		if(clip)
		{
			AudioSource.PlayClipAtPoint(clip, myT.position);
		}
		// Any hit, even after clamping, cancels the current streak.
		gameLogic.CancelStreak();
		gameLogic.UpdateLifeBar(life);
		if(life == 0)
		{
			gameLogic.GameOver();
		}
	}
	
	public Vector3 GetPosition()
	{
		return myT.position;
	}
	
	public int GetCurrentLife()
	{
		return life;
	}
	
	public void SetCurrentLife(int l)
	{
		life = l;
	}
	
	public Transform GetGrabTarget()
	{
		return grabTarget;
	}
	
	public int ControllerType()
	{
		return controllerType;
	}
	
	public void Boost()
	{
		if(gameLogic.movementBoost)
		{
			// The speed is multiplied on every call, so two calls give 2.25 times the speed.
			speed *= 1.5f;
		}
		if(gameLogic.lifeBoost)
		{
			maxLife = 100;
			life = 100;
			gameLogic.UpdateLifeBar(100);
		}
		if(gameLogic.golemBoost)
		{
			// The golem appears 1.5 to the hero's right and the necro 1.5 to its left.
			Instantiate(gameLogic.golemObj, myT.TransformPoint(new Vector3(1.5f, 0f, 0f)), myT.rotation);
		}
		if(gameLogic.necroBoost)
		{
			Instantiate(gameLogic.necroObj, myT.TransformPoint(new Vector3(-1.5f, 0f, 0f)), myT.rotation);
		}
	}
	
	public bool CanGrab()
	{
		return !isHeld && !isFlying && !gameLogic.isGameOver();
	}
	
	public void StartGrab(Transform zombie)
	{
		isHeld = true;
		myT.LookAt(zombie.position);
		myT.localEulerAngles = new Vector3(0f, myT.localEulerAngles.y, 0f);
	}
	
	public void OnGrab(Transform hand)
	{
		myT.position = hand.position;
	}
	
	public void Throw(Vector3 direction)
	{
		isHeld = false;
		isFlying = true;
		// The throw lands 3 units along the direction, on the ground and clamped to the map.
		Vector3 target = myT.position + direction * 3f;
		target.y = 0f;
		iTween.MoveTo(gameObject, iTween.Hash("position", gameLogic.ClampMapPos(target), "time", 1f, "oncomplete", "Land"));
	}
	
	void Land()
	{
		isFlying = false;
	}
	
	public bool IsFlying()
	{
		return isFlying;
	}
	
	public void PickUpCoin()
	{
		// The coin's value comes from GameLogic.GetCoinsForStage at pickup time.
		StartCoroutine(gameLogic.AddCoinRoutine(gameLogic.GetCoinsForStage()));
	}
	
	public void PickUpLife()
	{
		StartCoroutine(gameLogic.AddLifeRoutine(20));
	}
	
	public void PickUpWeapon(GameLogic.WeaponType type)
	{
		gameLogic.defaultWeapon = type;
	}
}
