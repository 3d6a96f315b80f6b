// Stand-in for the LeanTween tweening library: eased move and scale tweens, advanced each frame by a
// hidden object of its own, with a completion action at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only three ease types exist here; the LeanTween library has many more, such as easeInOutQuad.
/// </summary>
public enum LeanTweenType
{
	linear,
	easeInSine,
	easeOutSine
}

public class LTDescr
{
	internal GameObject target;
	internal bool scale;
	internal Vector3 from, to;
	internal float time, passed;
	internal LeanTweenType ease;
	internal Action onComplete;

	public LTDescr setEase (LeanTweenType value)
	{
		ease = value;
		return this;
	}

	public LTDescr setOnComplete (Action value)
	{
		onComplete = value;
		return this;
	}
}

public class LeanTween : MonoBehaviour
{
	static List<LTDescr> tweens = new List<LTDescr> ();
	static LeanTween runner;

	// Keeps the object's z.
	public static LTDescr move (GameObject target, Vector2 to, float time)
	{
		Vector3 from = target.transform.position;
		return add (new LTDescr { target = target, from = from, to = new Vector3 (to.x, to.y, from.z), time = time });
	}

	public static LTDescr scale (GameObject target, Vector3 to, float time)
	{
		return add (new LTDescr { target = target, scale = true, from = target.transform.localScale, to = to, time = time });
	}

	static LTDescr add (LTDescr tween)
	{
		if (runner == null) {
			tweens.Clear ();
			GameObject hidden = new GameObject ("~LeanTween");
			DontDestroyOnLoad (hidden);
			runner = hidden.AddComponent<LeanTween> ();
		}
		tweens.Add (tween);
		return tween;
	}

	void Update ()
	{
		foreach (LTDescr tween in tweens.ToArray ()) {
			if (tween.target == null) {
				tweens.Remove (tween);
				continue;
			}
			tween.passed += Time.deltaTime;
			float done = Math.Min (1, tween.passed / tween.time);
			float eased = tween.ease == LeanTweenType.easeInSine ? 1 - (float)Math.Cos (done * Math.PI / 2) :
				tween.ease == LeanTweenType.easeOutSine ? (float)Math.Sin (done * Math.PI / 2) : done;
			Vector3 value = tween.from + (tween.to - tween.from) * eased;
			if (tween.scale)
				tween.target.transform.localScale = value;
			else
				tween.target.transform.position = value;
			if (done >= 1) {
				tweens.Remove (tween);
				tween.onComplete?.Invoke ();
			}
		}
	}
}
