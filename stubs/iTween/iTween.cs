// Stand-in for iTween: each tween is a component on its target that moves, turns, scales or feeds a
// value over time, with its easing and loop type, and removes itself at the end (calling
// oncomplete); Count and Stop see these components.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeInOutCubic, easeOutSine }
	public enum LoopType { none, pingPong }

	float time;
	float elapsed;
	EaseType easeType;
	LoopType loopType;
	Action<float> apply;
	string onComplete;
	GameObject onCompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		// An odd last argument is dropped here, whereas iTween's Hash logs an error and returns
		// null.
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static int Count(GameObject target)
	{
		int count = 0;
		foreach (iTween tween in target.GetComponents<iTween>())
			if (tween.apply != null) count++;
		return count;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.apply = null;
			Destroy(tween);
		}
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Vector3 from = local ? t.localPosition : t.position;
		Vector3 to = Target(args, "position", from);
		Launch(target, args, p =>
		{
			Vector3 v = from + (to - from) * p;
			if (local) t.localPosition = v; else t.position = v;
		});
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = t.localEulerAngles;
		Vector3 to = args["rotation"] is Quaternion q ? q.eulerAngles : Target(args, "rotation", from);
		Launch(target, args, p => t.localEulerAngles = Angles(from, to, p));
	}

	public static void RotateFrom(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 to = t.localEulerAngles;
		Vector3 from = Target(args, "rotation", to);
		t.localEulerAngles = from;
		Launch(target, args, p => t.localEulerAngles = Angles(from, to, p));
	}

	public static void LookTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Quaternion start = t.rotation;
		t.LookAt((Vector3)args["looktarget"]);
		Vector3 from = start.eulerAngles, to = t.rotation.eulerAngles;
		t.rotation = start;
		Launch(target, args, p => t.rotation = Quaternion.Euler(Angles(from, to, p)));
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Color from = (Color)args["from"], to = (Color)args["to"];
		string onUpdate = (string)args["onupdate"];
		Launch(target, args, p =>
		{
			Color c = from + (to - from) * p;
			target.SendMessage(onUpdate, c);
		});
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Transform t = target.transform;
		Vector3 rest = t.localScale;
		Launch(target, Hash("time", time), p => t.localScale = rest + amount * ((float)Math.Sin(p * Math.PI * 4) * (1 - p)));
	}

	/// <summary>The point at that fraction of the path's length, along its straight segments.</summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		float total = 0;
		for (int i = 1; i < path.Length; i++) total += (path[i] - path[i - 1]).magnitude;
		float left = Mathf.Clamp(percent, 0, 1) * total;
		for (int i = 1; i < path.Length; i++)
		{
			float length = (path[i] - path[i - 1]).magnitude;
			if (left <= length && length > 0) return path[i - 1] + (path[i] - path[i - 1]) * (left / length);
			left -= length;
		}
		return path[path.Length - 1];
	}

	static Vector3 Target(Hashtable args, string key, Vector3 current)
	{
		Vector3 v = args.ContainsKey(key) ? (Vector3)args[key] : current;
		if (args.ContainsKey("x")) v.x = Number(args["x"]);
		if (args.ContainsKey("y")) v.y = Number(args["y"]);
		if (args.ContainsKey("z")) v.z = Number(args["z"]);
		return v;
	}

	static float Number(object o) { return Convert.ToSingle(o); }

	static Vector3 Angles(Vector3 from, Vector3 to, float p)
	{
		return new Vector3(Angle(from.x, to.x, p), Angle(from.y, to.y, p), Angle(from.z, to.z, p));
	}

	// The short way round, as iTween turns.
	static float Angle(float from, float to, float p)
	{
		float d = ((to - from) % 360 + 540) % 360 - 180;
		return from + d * p;
	}

	static void Launch(GameObject target, Hashtable args, Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.time = args.ContainsKey("time") ? Number(args["time"]) : 1f;
		// Without an easetype this stub eases with easeOutQuad, while iTween defaults to
		// easeOutExpo.
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutQuad;
		tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.onComplete = (string)args["oncomplete"];
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		tween.apply = apply;
	}

	void Update()
	{
		if (apply == null) return;
		elapsed += Time.deltaTime;
		float p = time > 0 ? Mathf.Clamp(elapsed / time, 0, 1) : 1;
		if (loopType == LoopType.pingPong)
		{
			float cycle = time > 0 ? elapsed / time % 2 : 0;
			apply(Ease(cycle > 1 ? 2 - cycle : cycle));
			return;
		}
		apply(Ease(p));
		if (p < 1) return;
		apply = null;
		Destroy(this);
		if (onComplete != null) onCompleteTarget.SendMessage(onComplete, null);
	}

	float Ease(float p)
	{
		switch (easeType)
		{
			case EaseType.easeOutQuad: return -p * (p - 2);
			case EaseType.easeInOutCubic: return p < 0.5f ? 4 * p * p * p : 1 + 4 * (p - 1) * (p - 1) * (p - 1);
			case EaseType.easeOutSine: return (float)Math.Sin(p * Math.PI / 2);
			default: return p;
		}
	}
}
