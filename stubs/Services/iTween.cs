// Stand-in for the iTween tweening library for Unity, written for this project: a tween component that
// moves, rotates or scales its GameObject over "time" seconds each Update, then calls "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One running tween. The static methods add a component of this type to the target; it works in its
/// Update and destroys itself when done.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutExpo,
		easeInOutExpo,
		linear
	}

	private enum Kind
	{
		Move,
		Rotate,
		Scale
	}

	private enum Method
	{
		MoveTo,
		MoveAlongPath,
		RotateTo,
		RotateBy,
		ScaleTo
	}

	private Kind kind;
	private Method method;
	private Hashtable args;
	private float duration;
	private float delay;
	private float elapsed;
	private EaseType easeType;
	private bool isLocal;
	private Space space;
	private bool isRunning;
	private bool isDone;

	// Values captured when the tween starts running (after its delay).
	private Vector3 fromVector;
	private Vector3 toVector;
	private Vector3[] pathPoints;
	private float[] pathLengths;
	private float pathTotal;
	private float lastEased;

	#region Public API
	/// <summary>
	/// A Hashtable from name/value pairs: Hash("time", 1f, "islocal", true).
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		if (args == null)
		{
			return table;
		}
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash: an even number of arguments (name/value pairs) is needed.");
		}
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// Prepares a GameObject for tweening. Nothing needs warming up here, so it only checks the target.
	/// </summary>
	public static void Init(GameObject target)
	{
		if (target == null)
		{
			Debug.LogWarning("iTween.Init: no target.");
		}
	}

	/// <summary>
	/// Moves to "position" (a Vector3 or Transform), or along "path" (Vector3[] or Transform[]);
	/// "islocal" uses local positions.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		Method method = args.ContainsKey("path") ? Method.MoveAlongPath : Method.MoveTo;
		Launch(target, args, Kind.Move, method);
	}

	/// <summary>
	/// Rotates to the euler angles "rotation" (a Vector3 or a Transform's angles); "islocal" uses
	/// local angles.
	/// </summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.Rotate, Method.RotateTo);
	}

	/// <summary>
	/// Rotates by "amount" (a Vector3) or "x", "y", "z", all in whole turns (1 = 360 degrees), in
	/// "space" (Space.Self unless given).
	/// </summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.Rotate, Method.RotateBy);
	}

	/// <summary>
	/// Scales the local scale to "scale" (a Vector3 or a Transform's local scale).
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.Scale, Method.ScaleTo);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	/// <summary>
	/// The number of tweens on the target that have not finished or been stopped.
	/// </summary>
	public static int Count(GameObject target)
	{
		if (target == null)
		{
			return 0;
		}
		int count = 0;
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween != null && !tween.isDone)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Stops every tween on the target where it is, without calling oncomplete.
	/// </summary>
	public static void Stop(GameObject target)
	{
		if (target == null)
		{
			return;
		}
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween != null)
			{
				tween.Dispose();
			}
		}
	}
	#endregion

	#region Setup
	private static Hashtable CleanArgs(Hashtable args)
	{
		// Names are matched without regard to case.
		Hashtable clean = new Hashtable();
		if (args != null)
		{
			foreach (DictionaryEntry entry in args)
			{
				clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
			}
		}
		return clean;
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind, Method method)
	{
		if (target == null)
		{
			Debug.LogError("iTween." + method + ": no target.");
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(args, kind, method);
	}

	private void Setup(Hashtable args, Kind kind, Method method)
	{
		this.args = args;
		this.kind = kind;
		this.method = method;
		duration = args.ContainsKey("time") ? ToFloat(args["time"]) : 1f;
		delay = args.ContainsKey("delay") ? ToFloat(args["delay"]) : 0f;
		isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		space = Space.Self;
		if (args.ContainsKey("space"))
		{
			object value = args["space"];
			if (value is Space)
			{
				space = (Space)value;
			}
			else if (value != null && Enum.TryParse(value.ToString(), true, out Space parsedSpace))
			{
				space = parsedSpace;
			}
		}
		easeType = EaseType.easeOutExpo;
		if (args.ContainsKey("easetype"))
		{
			object ease = args["easetype"];
			if (ease is EaseType)
			{
				easeType = (EaseType)ease;
			}
			else if (ease != null && Enum.TryParse(ease.ToString(), true, out EaseType parsed))
			{
				easeType = parsed;
			}
			else
			{
				// Curves this stand-in does not have run linearly.
				easeType = EaseType.linear;
			}
		}
	}

	private static float ToFloat(object value)
	{
		return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	private static Vector3 ToVector(object value, bool local, Method method)
	{
		if (value is Vector3)
		{
			return (Vector3)value;
		}
		Transform t = value as Transform;
		if (t == null && value is GameObject)
		{
			t = ((GameObject)value).transform;
		}
		if (t != null)
		{
			switch (method)
			{
			case Method.RotateTo:
				return local ? t.localEulerAngles : t.eulerAngles;
			case Method.ScaleTo:
				return t.localScale;
			default:
				return local ? t.localPosition : t.position;
			}
		}
		throw new ArgumentException("iTween: expected a Vector3 or Transform, got " + (value == null ? "null" : value.GetType().Name));
	}
	#endregion

	#region Running
	private void Update()
	{
		if (isDone || args == null)
		{
			return;
		}
		if (!isRunning)
		{
			if (delay > 0f)
			{
				delay -= Time.deltaTime;
				if (delay > 0f)
				{
					return;
				}
			}
			Begin();
			if (isDone)
			{
				return;
			}
		}
		else
		{
			elapsed += Time.deltaTime;
		}

		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		Apply(Ease(t));
		if (t >= 1f)
		{
			Complete();
		}
	}

	private void Begin()
	{
		isRunning = true;
		elapsed = 0f;
		lastEased = 0f;

		// A newer tween of the same kind replaces a running one.
		foreach (iTween other in gameObject.GetComponents<iTween>())
		{
			if (other != null && other != this && other.isRunning && !other.isDone && other.kind == kind)
			{
				other.Dispose();
			}
		}

		Transform tr = transform;
		switch (method)
		{
		case Method.MoveTo:
			fromVector = isLocal ? tr.localPosition : tr.position;
			toVector = args.ContainsKey("position") ? ToVector(args["position"], isLocal, method) : fromVector;
			break;
		case Method.MoveAlongPath:
			BuildPath(tr);
			break;
		case Method.RotateTo:
			fromVector = isLocal ? tr.localEulerAngles : tr.eulerAngles;
			Vector3 target = args.ContainsKey("rotation") ? ToVector(args["rotation"], isLocal, method) : fromVector;
			// Each angle turns the short way round.
			toVector = new Vector3(fromVector.x + ShortAngle(fromVector.x, target.x),
				fromVector.y + ShortAngle(fromVector.y, target.y),
				fromVector.z + ShortAngle(fromVector.z, target.z));
			break;
		case Method.RotateBy:
			Vector3 amount = args.ContainsKey("amount") ? ToVector(args["amount"], isLocal, method) : Vector3.zero;
			if (args.ContainsKey("x")) amount.x = ToFloat(args["x"]);
			if (args.ContainsKey("y")) amount.y = ToFloat(args["y"]);
			if (args.ContainsKey("z")) amount.z = ToFloat(args["z"]);
			toVector = amount * 360f;
			break;
		case Method.ScaleTo:
			fromVector = tr.localScale;
			toVector = args.ContainsKey("scale") ? ToVector(args["scale"], isLocal, method) : fromVector;
			break;
		}
	}

	private void BuildPath(Transform tr)
	{
		List<Vector3> points = new List<Vector3>();
		object path = args["path"];
		if (path is Vector3[])
		{
			points.AddRange((Vector3[])path);
		}
		else if (path is Transform[])
		{
			foreach (Transform t in (Transform[])path)
			{
				points.Add(isLocal ? t.localPosition : t.position);
			}
		}
		else if (path is IEnumerable)
		{
			foreach (object o in (IEnumerable)path)
			{
				points.Add(ToVector(o, isLocal, Method.MoveTo));
			}
		}
		// With "movetopath" (the default) the object first travels from where it is to the first point;
		// without it the path starts at its first point.
		bool moveToPath = !args.ContainsKey("movetopath") || Convert.ToBoolean(args["movetopath"]);
		if (moveToPath || points.Count == 0)
		{
			points.Insert(0, isLocal ? tr.localPosition : tr.position);
		}
		pathPoints = points.ToArray();
		pathLengths = new float[Math.Max(0, pathPoints.Length - 1)];
		pathTotal = 0f;
		for (int i = 0; i < pathLengths.Length; i++)
		{
			pathLengths[i] = (pathPoints[i + 1] - pathPoints[i]).magnitude;
			pathTotal += pathLengths[i];
		}
	}

	private Vector3 PointOnPath(float t)
	{
		if (pathPoints.Length == 1 || pathTotal <= 0f)
		{
			return pathPoints[pathPoints.Length - 1];
		}
		// Constant speed along the lines between the points.
		float distance = t * pathTotal;
		for (int i = 0; i < pathLengths.Length; i++)
		{
			if (distance <= pathLengths[i] || i == pathLengths.Length - 1)
			{
				float f = pathLengths[i] > 0f ? Mathf.Clamp01(distance / pathLengths[i]) : 1f;
				return pathPoints[i] + (pathPoints[i + 1] - pathPoints[i]) * f;
			}
			distance -= pathLengths[i];
		}
		return pathPoints[pathPoints.Length - 1];
	}

	private void Apply(float e)
	{
		Transform tr = transform;
		switch (method)
		{
		case Method.MoveTo:
			SetPosition(tr, Lerp(fromVector, toVector, e));
			break;
		case Method.MoveAlongPath:
			SetPosition(tr, PointOnPath(e));
			break;
		case Method.RotateTo:
			Vector3 angles = Lerp(fromVector, toVector, e);
			if (isLocal)
			{
				tr.localEulerAngles = angles;
			}
			else
			{
				tr.eulerAngles = angles;
			}
			break;
		case Method.RotateBy:
			Vector3 step = toVector * (e - lastEased);
			lastEased = e;
			Quaternion turn = Quaternion.Euler(step.x, step.y, step.z);
			if (space == Space.World)
			{
				tr.rotation = turn * tr.rotation;
			}
			else
			{
				tr.localRotation = tr.localRotation * turn;
			}
			break;
		case Method.ScaleTo:
			tr.localScale = Lerp(fromVector, toVector, e);
			break;
		}
	}

	private void SetPosition(Transform tr, Vector3 position)
	{
		if (isLocal)
		{
			tr.localPosition = position;
		}
		else
		{
			tr.position = position;
		}
	}

	private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return a + (b - a) * t;
	}

	private static float ShortAngle(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	private float Ease(float t)
	{
		switch (easeType)
		{
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
		case EaseType.easeInOutExpo:
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			if (t < 0.5f) return 0.5f * (float)Math.Pow(2.0, 20.0 * t - 10.0);
			return 1f - 0.5f * (float)Math.Pow(2.0, -20.0 * t + 10.0);
		default:
			return t;
		}
	}

	private void Complete()
	{
		isDone = true;
		if (args.ContainsKey("oncomplete") && args["oncomplete"] != null)
		{
			GameObject receiver = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : gameObject;
			object parameter = args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null;
			CallMethod(receiver, args["oncomplete"].ToString(), parameter);
		}
		Destroy(this);
	}

	private void Dispose()
	{
		isDone = true;
		Destroy(this);
	}

	private static void CallMethod(GameObject receiver, string name, object parameter)
	{
		if (receiver == null)
		{
			Debug.LogWarning("iTween: the oncomplete target for \"" + name + "\" is gone.");
			return;
		}
		// As iTween does: a message to every script on the receiver, none required to have it.
		receiver.SendMessage(name, parameter);
	}
	#endregion
}
