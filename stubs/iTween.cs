// Stands in for the iTween plugin: linear tweens of position, scale, rotation, alpha and volume, added to the target object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInSine, easeInOutSine, easeOutBack }
	public enum LoopType { none, loop, pingPong }

	static readonly List<iTween> tweens = new List<iTween>();

	string kind;
	Hashtable args;
	bool from, add, running, done;
	float delay, time, elapsed;
	LoopType loop;
	bool[] keyed = new bool[3];
	Vector3 a, b;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", false, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", true, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", true, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", false, false); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", false, true); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade", false, false); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, "audio", false, false); }

	public static void Stop(GameObject target)
	{
		tweens.RemoveAll(t => t == null);
		foreach (iTween t in tweens.ToArray()) if (t.gameObject == target) t.End();
	}

	static void Launch(GameObject target, Hashtable args, string kind, bool from, bool add)
	{
		if (target == null) return;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.from = from;
		t.add = add;
		// Only time, delay, looptype, islocal and the value keys are read here; iTween's easetype
		// and callback keys such as oncomplete are ignored.
		t.time = Convert.ToSingle(args["time"] ?? 1f);
		t.delay = Convert.ToSingle(args["delay"] ?? 0f);
		object loop = args["looptype"];
		t.loop = loop == null ? LoopType.none : loop is LoopType ? (LoopType)loop : (LoopType)Enum.Parse(typeof(LoopType), (string)loop, true);
		tweens.Add(t);
	}

	public void Update()
	{
		if (done) return;
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			Begin();
		}
		else elapsed += Time.deltaTime;
		if (elapsed < time)
		{
			// Steps linearly in this stub, unlike iTween, which applies the chosen easing curve;
			// rotation also lerps raw Euler angles rather than taking iTween's shorter way round.
			Write(a + (b - a) * (elapsed / time));
			return;
		}
		Write(b);
		if (loop == LoopType.none) End();
		else
		{
			elapsed = 0;
			if (loop == LoopType.pingPong) { Vector3 s = a; a = b; b = s; }
		}
	}

	void Begin()
	{
		running = true;
		tweens.RemoveAll(t => t == null);
		foreach (iTween t in tweens.ToArray()) if (t != this && t.running && t.kind == kind && t.gameObject == gameObject) t.End();
		string[] keys = kind == "fade" ? new[] { "alpha" } : kind == "audio" ? new[] { "volume" } : new[] { "x", "y", "z" };
		float[] given = new float[3];
		for (int i = 0; i < keys.Length; i++)
		{
			keyed[i] = args.ContainsKey(keys[i]);
			if (keyed[i]) given[i] = Convert.ToSingle(args[keys[i]]);
		}
		Vector3 current = Read();
		Vector3 value = new Vector3(given[0], given[1], given[2]);
		if (add) value = current + value;
		a = from ? value : current;
		b = from ? current : value;
	}

	void End()
	{
		done = true;
		tweens.Remove(this);
		Destroy(this);
	}

	bool Local { get { return args["islocal"] != null && Convert.ToBoolean(args["islocal"]); } }

	Vector3 Read()
	{
		switch (kind)
		{
			case "move": return Local ? transform.localPosition : transform.position;
			case "scale": return transform.localScale;
			case "rotate": return transform.eulerAngles;
			case "fade":
				List<Renderer> renderers = Renderers();
				return new Vector3(renderers.Count > 0 ? renderers[0].material.color.a : 0, 0, 0);
			default:
				AudioSource source = (AudioSource)GetComponent(typeof(AudioSource));
				return new Vector3(source ? source.volume : 0, 0, 0);
		}
	}

	void Write(Vector3 value)
	{
		Vector3 current = Read();
		Vector3 v = new Vector3(keyed[0] ? value.x : current.x, keyed[1] ? value.y : current.y, keyed[2] ? value.z : current.z);
		switch (kind)
		{
			case "move":
				if (Local) transform.localPosition = v;
				else transform.position = v;
				break;
			case "scale": transform.localScale = v; break;
			case "rotate": transform.eulerAngles = v; break;
			case "fade":
				foreach (Renderer r in Renderers())
				{
					Color color = r.material.color;
					color.a = v.x;
					r.material.color = color;
				}
				break;
			default:
				AudioSource source = (AudioSource)GetComponent(typeof(AudioSource));
				if (source) source.volume = v.x;
				break;
		}
	}

	List<Renderer> Renderers()
	{
		List<Renderer> list = new List<Renderer>();
		Collect(transform, list);
		return list;
	}

	static void Collect(Transform t, List<Renderer> list)
	{
		if (t.renderer) list.Add(t.renderer);
		foreach (Transform child in t) Collect(child, list);
	}
}
