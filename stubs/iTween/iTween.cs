// Stand-in for iTween: ScaleTo puts an iTween component on the object (in place of a running one)
// that scales it over its frames (so it pauses while the object is inactive).
// Hash keys: "scale", "time", "looptype", "easetype", "ignoretimescale".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutSine, easeInOutSine
	}

	public enum LoopType
	{
		none,
		pingPong
	}

	Vector3 from;
	Vector3 to;
	float time = 1f;
	LoopType loopType = LoopType.none;
	EaseType easeType = EaseType.easeOutSine;
	bool ignoreTimeScale;
	float elapsed;
	bool running;

	public static void Init(GameObject target)
	{
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		foreach (iTween t in target.GetComponents<iTween>()) DestroyImmediate(t);
		iTween tween = target.AddComponent<iTween>();
		tween.to = (Vector3)args["scale"];
		if (args.ContainsKey("time")) tween.time = System.Convert.ToSingle(args["time"]);
		if (args.ContainsKey("looptype")) tween.loopType = (LoopType)args["looptype"];
		if (args.ContainsKey("easetype")) tween.easeType = (EaseType)args["easetype"];
		if (args.ContainsKey("ignoretimescale")) tween.ignoreTimeScale = (bool)args["ignoretimescale"];
	}

	void Update()
	{
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running)
		{
			running = true;
			from = transform.localScale;
		}
		float t = time > 0f ? elapsed / time : 1f;
		if (loopType == LoopType.none && t >= 1f)
		{
			transform.localScale = to;
			Destroy(this);
			return;
		}
		int run = (int)t;
		float p = t - run;
		if (loopType == LoopType.pingPong && run % 2 == 1) p = 1f - p;
		float e = GoEasing.Ease(easeType.ToString(), p);
		transform.localScale = from + (to - from) * e;
	}
}
