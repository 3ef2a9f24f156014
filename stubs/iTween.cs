// Replacement for the outside iTween tweening library (not available here): only Hash, ValueTo,
// MoveBy and RotateBy, as the game calls them. The tween is a component added to the target that
// runs a coroutine and removes itself when done ("pingPong" loops never end).
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour {
	private enum Kind { Value, Move, Rotate }

	private Kind _kind;
	private Hashtable _args;
	private Vector3 _amount, _start;
	private float _from, _to;

	/// <summary>Key/value pairs; keys are matched without regard to case, as iTween does.</summary>
	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (var i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Value);

	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);

	/// <summary>Amounts are whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate);

	private static float Number(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	private static void Launch(GameObject target, Hashtable args, Kind kind) {
		var tween = target.AddComponent<iTween>();
		tween._kind = kind;
		tween._args = args;
		tween._amount = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)) * (kind == Kind.Rotate ? 360f : 1f);
		tween._from = Number(args, "from", 0);
		tween._to = Number(args, "to", 0);
		tween.StartCoroutine(tween.Run());
	}

	private IEnumerator Run() {
		var delay = Number(_args, "delay", 0);
		if (delay > 0)
			yield return new WaitForSeconds(delay);
		_start = _kind == Kind.Move ? transform.localPosition : transform.localEulerAngles;
		var time = Number(_args, "time", 1);
		var ease = Convert.ToString(_args["easetype"]);
		var pingPong = string.Equals(Convert.ToString(_args["looptype"]), "pingPong", StringComparison.OrdinalIgnoreCase);
		for (var forward = true; ; forward = !forward) {
			for (var elapsed = 0f; elapsed < time;) {
				yield return null;
				elapsed += Time.deltaTime;
				var t = Mathf.Min(elapsed / time, 1f);
				Apply(t >= 1 ? (forward ? 1 : 0) : Ease(ease, forward ? t : 1 - t));
			}
			if (!pingPong)
				break;
		}
		Destroy(this);
	}

	private static float Ease(string name, float t) {
		switch (name) {
			case "easeInOutExpo":
				return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1 - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
			case "easeInOutBack":
				const float s = 1.70158f * 1.525f;
				t *= 2;
				if (t < 1)
					return 0.5f * t * t * ((s + 1) * t - s);
				t -= 2;
				return 0.5f * (t * t * ((s + 1) * t + s) + 2);
			default:
				return t;
		}
	}

	/// <summary>Sets the state at eased progress f (0 = start, 1 = end; exactly "to" at 1).</summary>
	private void Apply(float f) {
		if (_kind == Kind.Move) {
			transform.localPosition = _start + _amount * f;
			return;
		}
		if (_kind == Kind.Rotate) {
			transform.localEulerAngles = _start + _amount * f;
			return;
		}
		var value = f == 1 ? _to : f == 0 ? _from : _from + (_to - _from) * f;
		var target = _args["onupdatetarget"] as GameObject ?? gameObject;
		var methodName = _args["onupdate"] as string;
		if (methodName == null)
			return;
		foreach (var component in target.GetComponents<MonoBehaviour>()) {
			var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(float) }, null);
			if (method != null) {
				method.Invoke(component, new object[] { value });
				return;
			}
		}
	}
}
