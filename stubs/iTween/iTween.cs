// Stand-in for iTween: linear moves and shakes in scaled time, one component per tween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutQuad, easeOutBounce, easeInCubic }

	Vector3 move, shake, offset;
	float time, elapsed;
	string oncomplete;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo (GameObject go, Hashtable args)
	{
		Vector3 from = go.transform.position;
		Vector3 to = args.Contains("position") ? (Vector3)args["position"] : from;
		if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
		Begin(go, to - from, Vector3.zero, Convert.ToSingle(args["time"]), args["oncomplete"] as string);
	}

	public static void MoveBy (GameObject go, Hashtable args)
	{
		Vector3 by = new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), Convert.ToSingle(args["z"]));
		Begin(go, go.transform.TransformDirection(by), Vector3.zero, Convert.ToSingle(args["time"]), args["oncomplete"] as string);
	}

	public static void ShakePosition (GameObject go, Vector3 amount, float time)
	{
		Begin(go, Vector3.zero, amount, time, null);
	}

	public static void Stop (GameObject go)
	{
		foreach (iTween tw in go.GetComponents<iTween>())
		{
			tw.enabled = false;
			Destroy(tw);
		}
	}

	static void Begin (GameObject go, Vector3 move, Vector3 shake, float time, string oncomplete)
	{
		iTween tw = go.AddComponent<iTween>();
		tw.move = move;
		tw.shake = shake;
		tw.time = time;
		tw.oncomplete = oncomplete;
		if (time <= 0)
			tw.Step(0);
	}

	void Update ()
	{
		Step(Time.deltaTime);
	}

	// Moves by the change of the tween's offset, so that other movers of the object still count.
	void Step (float dt)
	{
		elapsed += dt;
		bool done = elapsed >= time;
		// Offsets grow linearly with elapsed time, and any easetype passed in args is ignored
		// here, whereas iTween eases every tween, with easeOutExpo by default.
		Vector3 o = done ? move : move * (elapsed / time);
		if (!done && shake != Vector3.zero)
			o += new Vector3(UnityEngine.Random.Range(-shake.x, shake.x), UnityEngine.Random.Range(-shake.y, shake.y), UnityEngine.Random.Range(-shake.z, shake.z));
		transform.position += o - offset;
		offset = o;
		if (!done)
			return;
		enabled = false;
		Destroy(this);
		if (oncomplete != null)
			SendMessage(oncomplete);
	}
}
