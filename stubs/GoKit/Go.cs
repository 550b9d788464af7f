// Stand-in for GoKit (the old API: Go, Tween, TweenChain, TweenConfig, AbstractTween, GoSpline
// and its enums). Tweens run on the engine's frames (EngineHost.OnFrame) with scaled time:
// delay, then `iterations` runs of `duration` (-1 = forever; PingPong runs every second one
// backwards), then onComplete. Properties are set on the target by reflection (property or field).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Only eight easing curves exist in this stub; GoKit's own ease types also include quart, quint,
/// expo, circ, elastic and bounce curves.
/// </summary>
public enum EaseType
{
	Linear,
	SineIn, SineOut, SineInOut,
	QuadInOut,
	CubicIn,
	BackIn, BackOut
}

public enum LoopType
{
	RestartFromBeginning,
	PingPong
}

public enum TweenState
{
	Running,
	Paused,
	Complete,
	Destroyed
}

public enum ShakeType
{
	Position = 1
}

public static class Go
{
	static List<AbstractTween> tweens = new List<AbstractTween>();

	static Go()
	{
		EngineHost.OnFrame += Update;
		EngineHost.OnReset += () => tweens.Clear();
	}

	public static Tween to(object target, float duration, TweenConfig config)
	{
		Tween tween = new Tween(target, duration, config);
		tween.play();
		return tween;
	}

	internal static void Add(AbstractTween tween)
	{
		if (!tweens.Contains(tween)) tweens.Add(tween);
	}

	internal static void Remove(AbstractTween tween)
	{
		tweens.Remove(tween);
	}

	static void Update()
	{
		foreach (AbstractTween tween in tweens.ToArray())
		{
			if (tween.state != TweenState.Running) continue;
			try
			{
				tween.Advance(Time.deltaTime);
			}
			catch (Exception e)
			{
				tween.destroy();
				EngineHost.errorCount++;
				EngineHost.Print("Exception: " + e);
			}
		}
	}
}

public class TweenConfig
{
	internal List<TweenProperty> properties = new List<TweenProperty>();
	internal float delay;
	internal int iterations = 1;
	internal LoopType loopType = LoopType.RestartFromBeginning;
	internal EaseType easeType = EaseType.Linear;
	internal Action<AbstractTween> onCompleteHandler;

	public TweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(new TweenProperty("localPosition", endValue, isRelative));
		return this;
	}

	public TweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(new TweenProperty("localScale", endValue, isRelative));
		return this;
	}

	public TweenConfig scale(float endValue, bool isRelative = false)
	{
		return scale(new Vector3(endValue, endValue, endValue), isRelative);
	}

	public TweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		properties.Add(new TweenProperty(propertyName, endValue, isRelative));
		return this;
	}

	public TweenConfig positionPath(GoSpline path, bool isRelative = false)
	{
		properties.Add(new TweenProperty(path, isRelative));
		return this;
	}

	/// <summary>
	/// The shake type argument is ignored. This stub always shakes position, or localPosition when
	/// useLocalProperties is set, whereas GoKit can also shake scale and rotation through its shake
	/// type.
	/// </summary>
	public TweenConfig shake(Vector3 shakeMagnitude, ShakeType shakeType = ShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		properties.Add(new TweenProperty(shakeMagnitude, frameMod, useLocalProperties));
		return this;
	}

	public TweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	public TweenConfig setIterations(int iterations, LoopType loopType)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	public TweenConfig setEaseType(EaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public TweenConfig onComplete(Action<AbstractTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}
}

public abstract class AbstractTween
{
	internal Action<AbstractTween> onCompleteHandler;

	public TweenState state { get; protected internal set; } = TweenState.Paused;

	public void play()
	{
		if (state == TweenState.Complete || state == TweenState.Destroyed) return;
		state = TweenState.Running;
		Go.Add(this);
	}

	public virtual void destroy()
	{
		state = TweenState.Destroyed;
		Go.Remove(this);
	}

	// Jumps to the end (values, state Complete, onComplete); does nothing on an endless tween.
	public abstract void complete();

	// Moves the tween on by dt; returns the time left over when it finished, or -1 while it runs.
	internal abstract float Advance(float dt);

	protected void Finish()
	{
		state = TweenState.Complete;
		Go.Remove(this);
		if (onCompleteHandler != null) onCompleteHandler(this);
	}
}

public class Tween : AbstractTween
{
	public object target { get; private set; }
	float duration;
	float delay;
	int iterations;
	LoopType loopType;
	EaseType easeType;
	List<TweenProperty> properties;
	bool prepared;
	float elapsed;

	public Tween(object target, float duration, TweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		delay = config.delay;
		iterations = config.iterations;
		loopType = config.loopType;
		easeType = config.easeType;
		onCompleteHandler = config.onCompleteHandler;
		properties = new List<TweenProperty>(config.properties);
	}

	bool TargetGone()
	{
		UnityEngine.Object o = target as UnityEngine.Object;
		return (object)o != null && o == null;
	}

	void Prepare()
	{
		if (prepared) return;
		prepared = true;
		foreach (TweenProperty p in properties) p.Prepare(target);
	}

	void ApplyAt(int iteration, float local)
	{
		bool backwards = loopType == LoopType.PingPong && iteration % 2 == 1;
		float p = backwards ? 1f - local : local;
		float eased = GoEasing.Ease(easeType.ToString(), p);
		foreach (TweenProperty prop in properties) prop.Apply(target, eased, local >= 1f && iteration == iterations - 1);
	}

	internal override float Advance(float dt)
	{
		if (TargetGone())
		{
			destroy();
			return -1f;
		}
		elapsed += dt;
		if (elapsed < delay) return -1f;
		Prepare();
		float t = elapsed - delay;
		if (iterations >= 0 && t >= duration * iterations)
		{
			ApplyAt(iterations - 1, 1f);
			Finish();
			return t - duration * iterations;
		}
		int iteration = duration > 0f ? (int)(t / duration) : 0;
		ApplyAt(iteration, duration > 0f ? (t - iteration * duration) / duration : 1f);
		return -1f;
	}

	public override void complete()
	{
		if (iterations < 0 || state == TweenState.Complete || state == TweenState.Destroyed) return;
		if (!TargetGone())
		{
			Prepare();
			ApplyAt(iterations - 1, 1f);
		}
		Finish();
	}
}

public class TweenChain : AbstractTween
{
	List<AbstractTween> items = new List<AbstractTween>();
	int index;

	public TweenChain append(AbstractTween tween)
	{
		items.Add(tween);
		return this;
	}

	internal override float Advance(float dt)
	{
		while (index < items.Count)
		{
			AbstractTween current = items[index];
			if (current.state == TweenState.Complete || current.state == TweenState.Destroyed)
			{
				index++;
				continue;
			}
			current.state = TweenState.Running;
			float left = current.Advance(dt);
			if (left < 0f) return -1f;
			index++;
			dt = left;
		}
		Finish();
		return dt;
	}

	public override void complete()
	{
		if (state == TweenState.Complete || state == TweenState.Destroyed) return;
		for (; index < items.Count; index++) items[index].complete();
		Finish();
	}

	public override void destroy()
	{
		base.destroy();
		foreach (AbstractTween t in items)
		{
			if (t.state != TweenState.Complete) t.destroy();
		}
	}
}

// A path through nodes: 3 nodes make a quadratic and 4 a cubic bezier; otherwise (or with
// useStraightLines) straight segments, each taking an equal share of the time.
public class GoSpline
{
	Vector3[] nodes;
	bool straight;

	public GoSpline(Vector3[] nodes, bool useStraightLines = false)
	{
		this.nodes = nodes;
		straight = useStraightLines;
	}

	public Vector3 getPointOnPath(float t)
	{
		int n = nodes.Length;
		if (n == 1) return nodes[0];
		float u = 1f - t;
		if (!straight && n == 3) return nodes[0] * (u * u) + nodes[1] * (2f * u * t) + nodes[2] * (t * t);
		if (!straight && n == 4) return nodes[0] * (u * u * u) + nodes[1] * (3f * u * u * t) + nodes[2] * (3f * u * t * t) + nodes[3] * (t * t * t);
		float s = Mathf.Clamp01(t) * (n - 1);
		int i = Math.Min((int)s, n - 2);
		return nodes[i] + (nodes[i + 1] - nodes[i]) * (s - i);
	}
}

// One tweened value of a tween: a Vector3/Color member, a path or a shake.
internal class TweenProperty
{
	enum Kind { Value, Path, Shake }

	Kind kind;
	string member;
	object endValue;
	bool relative;
	object start;
	object end;
	GoSpline path;
	Vector3 offset;
	Vector3 magnitude;
	int frameMod;
	int frames;
	static System.Random shakeRandom = new System.Random(0);

	public TweenProperty(string member, object endValue, bool relative)
	{
		kind = Kind.Value;
		this.member = member;
		this.endValue = endValue;
		this.relative = relative;
	}

	public TweenProperty(GoSpline path, bool relative)
	{
		kind = Kind.Path;
		member = "position";
		this.path = path;
		this.relative = relative;
	}

	public TweenProperty(Vector3 magnitude, int frameMod, bool useLocal)
	{
		kind = Kind.Shake;
		member = useLocal ? "localPosition" : "position";
		this.magnitude = magnitude;
		this.frameMod = Math.Max(1, frameMod);
	}

	public void Prepare(object target)
	{
		start = Get(target);
		if (kind == Kind.Path)
		{
			offset = relative ? (Vector3)start : Vector3.zero;
			return;
		}
		if (kind == Kind.Shake) return;
		end = relative ? Add(start, endValue) : endValue;
	}

	public void Apply(object target, float t, bool last)
	{
		switch (kind)
		{
			case Kind.Path:
				Set(target, path.getPointOnPath(t) + offset);
				break;
			case Kind.Shake:
				if (last)
				{
					Set(target, start);
				}
				else if (frames++ % frameMod == 0)
				{
					float decay = 1f - t;
					Vector3 r = new Vector3(Rand() * magnitude.x, Rand() * magnitude.y, Rand() * magnitude.z) * decay;
					Set(target, (Vector3)start + r);
				}
				break;
			default:
				Set(target, Lerp(start, end, t));
				break;
		}
	}

	static float Rand()
	{
		return (float)(shakeRandom.NextDouble() * 2.0 - 1.0);
	}

	// a Vector3 or a Color
	static object Add(object a, object b)
	{
		if (a is Vector3) return (Vector3)a + (Vector3)b;
		Color x = (Color)a, y = (Color)b;
		return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
	}

	// unclamped, so back easing overshoots
	static object Lerp(object a, object b, float t)
	{
		if (a is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
		Color x = (Color)a, y = (Color)b;
		return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	}

	// the most derived property or field of that name
	MemberInfo Member(object target)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			PropertyInfo p = type.GetProperty(member, flags);
			if (p != null && p.CanRead && p.CanWrite) return p;
			FieldInfo f = type.GetField(member, flags);
			if (f != null) return f;
		}
		throw new MissingMemberException(target.GetType().Name, member);
	}

	object Get(object target)
	{
		MemberInfo m = Member(target);
		return m is PropertyInfo ? ((PropertyInfo)m).GetValue(target) : ((FieldInfo)m).GetValue(target);
	}

	void Set(object target, object value)
	{
		MemberInfo m = Member(target);
		if (m is PropertyInfo) ((PropertyInfo)m).SetValue(target, value);
		else ((FieldInfo)m).SetValue(target, value);
	}
}

// Easing curves by name (shared with the iTween stand-in): sine, quad, cubic and back, each
// in, out or in-out; anything else is linear.
internal static class GoEasing
{
	public static float Ease(string name, float t)
	{
		string n = name.ToLowerInvariant().Replace("ease", "");
		if (n.Contains("linear")) return t;
		bool inOut = n.Contains("inout");
		bool outOnly = !inOut && n.Contains("out");
		Func<float, float> fin;
		if (n.Contains("sine")) fin = x => 1f - (float)Math.Cos(x * Math.PI / 2);
		else if (n.Contains("quad")) fin = x => x * x;
		else if (n.Contains("cubic")) fin = x => x * x * x;
		else if (n.Contains("back")) fin = x => 2.70158f * x * x * x - 1.70158f * x * x;
		else return t;
		if (inOut) return t < 0.5f ? fin(t * 2f) / 2f : 1f - fin((1f - t) * 2f) / 2f;
		if (outOnly) return 1f - fin(1f - t);
		return fin(t);
	}
}
