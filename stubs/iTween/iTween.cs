// Stand-in for iTween: ScaleTo adds an iTween component to the object that scales it over its
// frames (so it pauses while the object is inactive). Hash keys: "scale", "time", "delay",
// "looptype", "easetype", "ignoretimescale", "oncomplete", "oncompletetarget", "oncompleteparams".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInSine, easeOutSine, easeInOutSine,
		easeInBack, easeOutBack, easeInOutBack
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	Vector3 from;
	Vector3 to;
	float time = 1f;
	float delay;
	LoopType loopType = LoopType.none;
	EaseType easeType = EaseType.easeOutSine;
	bool ignoreTimeScale;
	string onComplete;
	GameObject onCompleteTarget;
	object onCompleteParams;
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
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.to = (Vector3)args["scale"];
		if (args.ContainsKey("time")) tween.time = System.Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) tween.delay = System.Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("looptype")) tween.loopType = (LoopType)args["looptype"];
		if (args.ContainsKey("easetype")) tween.easeType = (EaseType)args["easetype"];
		if (args.ContainsKey("ignoretimescale")) tween.ignoreTimeScale = (bool)args["ignoretimescale"];
		if (args.ContainsKey("oncomplete")) tween.onComplete = (string)args["oncomplete"];
		tween.onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		if (args.ContainsKey("oncompleteparams")) tween.onCompleteParams = args["oncompleteparams"];
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) DestroyImmediate(t);
	}

	void Update()
	{
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) return;
		if (!running)
		{
			running = true;
			from = transform.localScale;
		}
		float t = time > 0f ? (elapsed - delay) / time : 1f;
		if (loopType == LoopType.none && t >= 1f)
		{
			transform.localScale = to;
			if (onComplete != null && onCompleteTarget != null)
			{
				if (onCompleteParams != null) onCompleteTarget.SendMessage(onComplete, onCompleteParams);
				else onCompleteTarget.SendMessage(onComplete);
			}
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
