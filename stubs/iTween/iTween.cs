// Stand-in for iTween (Bob Berkebile's tweening library): Hash and MoveTo only, moving in world space.
using System.Collections;
using UnityEngine;

public class iTween
{
	// Pairs of name, value: iTween.Hash("position", p, "time", 2f) -> {position: p, time: 2}.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Moves target to args["position"] over args["time"] seconds (default 1), linearly or with
	// "easeType" "easeInOutQuad", then sends args["onComplete"] to target. A new MoveTo on the same
	// object replaces the move under way.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Mover mover = target.GetComponent<Mover>();
		if (mover == null)
		{
			mover = target.AddComponent<Mover>();
		}
		mover.from = target.transform.position;
		mover.to = (Vector3)args["position"];
		mover.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		mover.easeInOut = (args["easeType"] as string) == "easeInOutQuad";
		mover.onComplete = args["onComplete"] as string;
		mover.elapsed = 0;
		mover.running = true;
	}

	internal class Mover : MonoBehaviour
	{
		internal Vector3 from;
		internal Vector3 to;
		internal float duration;
		internal bool easeInOut;
		internal string onComplete;
		internal float elapsed;
		internal bool running;

		void Update()
		{
			if (!running)
			{
				return;
			}
			elapsed += Time.deltaTime;
			float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
			if (easeInOut)
			{
				t = t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			}
			transform.position = Vector3.Lerp(from, to, t);
			if (elapsed >= duration)
			{
				running = false;
				// The receiver may start the next move from here.
				if (!string.IsNullOrEmpty(onComplete))
				{
					gameObject.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
