// Stand-in for the Unity engine's behaviours (not the engine): the life cycle messages, coroutines and
// Invoke, run by Host's frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken;
		internal bool live;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (Host.building > 0 || !gameObject.activeInHierarchy)
					return;
				if (value)
					Activate();
				else if (live)
				{
					live = false;
					Call("OnDisable", null);
				}
			}
		}

		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake", null);
			}
			if (isEnabled && !live && !destroyed && gameObject.activeInHierarchy)
			{
				live = true;
				Call("OnEnable", null);
			}
		}

		internal virtual void Deactivate()
		{
			if (live)
			{
				live = false;
				Call("OnDisable", null);
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != typeof(Behaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
						found = m;
				}
			}
			return methods[(type, name)] = found;
		}

		internal bool Call(string name, object value)
		{
			MethodInfo m = Method(GetType(), name);
			if (m == null)
				return false;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resume;
			public int frame;
		}

		class Delayed
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float repeat;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Delayed> invokes = new List<Delayed>();

		/// <summary>
		/// Returns nothing in this stub, unlike Unity, whose StartCoroutine returns a Coroutine
		/// handle.
		/// </summary>
		public void StartCoroutine(IEnumerator body)
		{
			var r = new Routine { owner = this, body = body };
			routines.Add(r);
			Step(r);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Method(GetType(), methodName).Invoke(this, null));
		}

		public void StopCoroutine(IEnumerator body)
		{
			routines.RemoveAll(r => r.body == body);
		}

		/// <summary>
		/// Only a yielded WaitForSeconds delays the next step here. Any other yielded value, a
		/// nested IEnumerator included, resumes on the next frame without being run, unlike Unity,
		/// which runs a yielded iterator to its end before resuming.
		/// </summary>
		static void Step(Routine r)
		{
			r.frame = Host.frame;
			if (!r.body.MoveNext())
				routines.Remove(r);
			else
				r.resume = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		internal static void StepRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (routines.Contains(r) && r.frame != Host.frame && Time.time >= r.resume)
					Step(r);
			}
		}

		internal override void Deactivate()
		{
			base.Deactivate();
			routines.RemoveAll(r => r.owner == this);
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Delayed { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName = null)
		{
			invokes.RemoveAll(c => c.owner == this && (methodName == null || c.method == methodName));
		}

		internal static void StepInvokes()
		{
			invokes.RemoveAll(c => c.owner.destroyed);
			foreach (Delayed c in invokes.ToArray())
			{
				if (!invokes.Contains(c) || Time.time < c.due)
					continue;
				if (c.repeat > 0)
					c.due += c.repeat;
				else
					invokes.Remove(c);
				c.owner.Call(c.method, null);
			}
		}
	}
}
