// Stand-in for the Unity engine's built-in components: camera, physics, navigation, animation, audio and plain assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { return Engine.Components<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		public static Camera mainCamera { get { return main; } }

		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
			return new Vector3(0.5f + local.x / (z * Tan * aspect) / 2, 0.5f + local.y / (z * Tan) / 2, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 v = ScreenToViewportPoint(p) * 2f - Vector3.one;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(v.x * Tan * aspect, v.y * Tan, 1f)));
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;

		protected virtual Vector3 Center { get { return Vector3.zero; } }
		protected virtual Vector3 Size { get { return Vector3.one; } }

		/// <summary>
		/// The world box around the rotated, scaled collider.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, Size) / 2f;
				Quaternion r = transform.rotation;
				Vector3 e = Abs(r * new Vector3(s.x, 0, 0)) + Abs(r * new Vector3(0, s.y, 0)) + Abs(r * new Vector3(0, 0, s.z));
				return new Bounds(transform.TransformPoint(Center), Abs(e) * 2f);
			}
		}

		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		protected override Vector3 Center { get { return center; } }
		protected override Vector3 Size { get { return size; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		protected override Vector3 Center { get { return center; } }
		/// <summary>
		/// The capsule always stands along the local y axis here, while Unity's capsule also has a
		/// direction field that can lay it along x or z.
		/// </summary>
		protected override Vector3 Size { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		[NonSerialized] bool landed;

		// Force mode: the push of one 0.02 s physics step.
		public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }

		internal void Step(float dt)
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity += new Vector3(0, -9.81f, 0) * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			Vector3 p = transform.position + velocity * dt;
			// The floor is the plane y = 0 rather than other colliders, and OnCollisionEnter goes
			// out only once per body and without the Collision argument that Unity passes.
			if (p.y <= 0f && velocity.y <= 0f)
			{
				p.y = 0f;
				velocity = Vector3.zero;
				if (!landed)
				{
					landed = true;
					transform.position = p;
					gameObject.SendMessage("OnCollisionEnter", SendMessageOptions.DontRequireReceiver);
					return;
				}
			}
			transform.position = p;
		}
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static Collider[] Colliders() { return Engine.Components<Collider>().ToArray(); }

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			// Tests the sphere against each collider's world box, where Unity tests the collider's
			// own shape.
			return Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && SqrDistance(c.bounds, position) <= radius * radius).ToArray();
		}

		static float SqrDistance(Bounds b, Vector3 p)
		{
			Vector3 min = b.min, max = b.max;
			Vector3 q = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
			return (q - p).sqrMagnitude;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders())
			{
				float near = 0f, far = float.MaxValue;
				Vector3 min = c.bounds.min, max = c.bounds.max;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-8f)
					{
						if (o[i] < lo[i] || o[i] > hi[i])
							near = float.MaxValue;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				// A ray that starts inside a box hits it at distance 0, while Unity's Raycast
				// skips colliders around its origin; no layer is left out here either.
				if (near <= far && near < hit.distance)
					hit = new RaycastHit { distance = near, point = ray.GetPoint(near), collider = c };
			}
			return hit.collider != null;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 d = a.center - b.center, e = a.extents + b.extents;
			return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.Components<Rigidbody>())
				body.Step(dt);
			Collider[] all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			// A pair needs only one trigger, where Unity also needs a Rigidbody on one side, and
			// no OnTriggerStay is ever sent.
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i].bounds, all[j].bounds))
						now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
			foreach (KeyValuePair<Collider, Collider> p in now.Where(p => !touching.Contains(p)).ToArray())
				Tell("OnTriggerEnter", p);
			foreach (KeyValuePair<Collider, Collider> p in touching.Where(p => !now.Contains(p)).ToArray())
				Tell("OnTriggerExit", p);
			touching = now;
		}

		static void Tell(string message, KeyValuePair<Collider, Collider> pair)
		{
			if (pair.Key.destroyed || pair.Value.destroyed)
				return;
			pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
			pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 velocity;
		public Vector3 destination;
		bool hasPath;
		bool stopped;

		public void SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			stopped = false;
		}

		public void Stop()
		{
			stopped = true;
			velocity = Vector3.zero;
		}

		public void ResetPath()
		{
			hasPath = false;
			velocity = Vector3.zero;
		}

		// Walks a straight line to the destination, facing the way it goes.
		internal void Step(float dt)
		{
			if (!hasPath || stopped)
				return;
			Vector3 to = destination - transform.position;
			if (to.magnitude <= speed * dt || to.magnitude < 1e-4f)
			{
				if (dt > 0)
				{
					transform.position = destination;
					velocity = Vector3.zero;
				}
				return;
			}
			velocity = to.normalized * speed;
			transform.position += velocity * dt;
			transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
		}
	}

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
		string state;

		internal AnimatorStateInfo(string state) { this.state = state; }

		public bool IsName(string name) { return state != null && state == name; }
		/// <summary>
		/// The tag is taken as the text after the state's last dot, where Unity matches the tag set
		/// on the state itself.
		/// </summary>
		public bool IsTag(string tag) { return state != null && state.Substring(state.LastIndexOf('.') + 1) == tag; }
	}

	/// <summary>
	/// Parameters drive no transitions: Play and CrossFade set the state, and a cross-faded state
	/// returns after 1 s to the state first played.
	/// </summary>
	public class Animator : Behaviour
	{
		string state;
		string firstState;
		float returnAt = -1f;
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void Play(string stateName)
		{
			state = stateName;
			firstState = firstState ?? stateName;
			returnAt = -1f;
		}

		public void CrossFade(string stateName, float transitionDuration)
		{
			state = stateName;
			returnAt = Time.time + 1f;
		}

		internal void Step()
		{
			if (returnAt >= 0 && Time.time >= returnAt)
				Play(firstState);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(state); }
		/// <summary>
		/// This is always empty, so no transition is ever reported, unlike Unity during a
		/// cross-fade.
		/// </summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(null); }

		T Get<T>(string name) { return parameters.TryGetValue(name, out object v) ? (T)v : default(T); }

		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return Get<int>(name); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		/// <summary>
		/// IK goals are only stored and never move a limb, as Unity would during its IK pass.
		/// </summary>
		public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { parameters[goal + "Position"] = position; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { parameters[goal + "Weight"] = weight; }
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class AnimationClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here whatever its keys, where Unity gives the clip's real
		/// length.
		/// </summary>
		public float length { get { return 1f; } }
	}

	/// <summary>
	/// Legacy animation: a queued clip starts when the playing one has run its length; the last keeps playing.
	/// </summary>
	public class Animation : Behaviour
	{
		string playing;
		[NonSerialized] AnimationState current = new AnimationState();
		[NonSerialized] float time;
		[NonSerialized] Queue<KeyValuePair<string, AnimationState>> queue = new Queue<KeyValuePair<string, AnimationState>>();

		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			AnimationState s = new AnimationState();
			if (mode == QueueMode.PlayNow || playing == null)
			{
				queue.Clear();
				playing = name;
				current = s;
				time = 0f;
			}
			else
				queue.Enqueue(new KeyValuePair<string, AnimationState>(name, s));
			return s;
		}

		/// <summary>
		/// fadeLength is ignored, so the queued clip cuts in with no blend.
		/// </summary>
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode) { return PlayQueued(name, mode); }
		public AnimationState CrossFadeQueued(string name, float fadeLength) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public bool IsPlaying(string name) { return playing == name; }

		internal void Step(float dt)
		{
			time += dt * current.speed;
			if (queue.Count > 0 && time >= 1f)
			{
				KeyValuePair<string, AnimationState> next = queue.Dequeue();
				playing = next.Key;
				current = next.Value;
				time = 0f;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	// Silent.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object { }

	public class LineRenderer : Behaviour
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
}
