// Stand-in for the iTween tween script: MoveTo and RotateTo run over `time` seconds of frames on a
// component added to the object, send `onupdate` each frame and `oncomplete` at the end to the
// object itself, loop for LoopType.loop; Stop ends the object's tweens.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Moves or turns an object toward a target over frames; unlike iTween, a tween with no easetype
/// runs linear, not easeOutExpo, and RotateTo turns about z only, ignoring an x rotation.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad }
	public enum LoopType { loop }

	Hashtable args;
	bool turn, local;
	float duration, elapsed;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);

	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, true);

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>().ToList()) Engine.Remove(tween);
	}

	static void Launch(GameObject target, Hashtable args, bool turn)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.turn = turn;
		tween.local = args["islocal"] is true;
		tween.duration = Convert.ToSingle(args["time"]);
		Quaternion q = target.transform.rotation;
		tween.from = turn ? new Vector3(0, 0, (float)(2 * Math.Atan2(q.z, q.w) * 180 / Math.PI))
			: tween.local ? target.transform.localPosition : target.transform.position;
		Vector3 to = args["position"] is Vector3 position ? position : tween.from;
		if (args["x"] != null) to.x = Convert.ToSingle(args["x"]);
		if (args["z"] != null) to.z = Convert.ToSingle(args["z"]);
		tween.to = to;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = Math.Min(1f, elapsed / duration);
		if (EaseType.easeOutQuad.Equals(args["easetype"])) k = 1 - (1 - k) * (1 - k);
		Vector3 now = from + (to - from) * k;
		if (turn) transform.rotation = Quaternion.Euler(new Vector3(0, 0, now.z));
		else if (local) transform.localPosition = now;
		else transform.position = now;
		if (args["onupdate"] is string onUpdate) gameObject.SendMessage(onUpdate);
		if (elapsed < duration) return;
		if (LoopType.loop.Equals(args["looptype"]))
		{
			elapsed = 0;
			return;
		}
		Engine.Remove(this);
		if (args["oncomplete"] is string onComplete) gameObject.SendMessage(onComplete);
	}
}
