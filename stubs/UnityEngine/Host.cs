// The host program's part alone (what the engine's player loop and scene loader do): runs one frame,
// sets the pointer and holds the levels (builders) that Application.LoadLevel runs. The example and
// the tests drive it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<Action> levels = new List<Action>();
		internal static int building;
		internal static int frame;

		public static void Pointer(Vector3 position, bool down, bool up)
		{
			Input.mousePosition = position;
			Input.down = down;
			Input.up = up;
		}

		/// <summary>
		/// One call is one 1/60 second frame with exactly one FixedUpdate, unlike Unity's loop,
		/// which follows real time and may run several or no FixedUpdate calls in a frame.
		/// LateUpdate and OnDestroy are never sent.
		/// </summary>
		public static void Frame()
		{
			frame++;
			Time.Advance();
			var behaviours = new List<MonoBehaviour>();
			var bodies = new List<Rigidbody2D>();
			foreach (GameObject root in GameObject.roots.ToArray())
			{
				if (!root.activeSelf)
					continue;
				foreach (Component c in root.GetComponentsInChildren<Component>())
				{
					if (c is MonoBehaviour b)
						behaviours.Add(b);
					else if (c is Rigidbody2D body)
						bodies.Add(body);
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.live && !b.started)
				{
					b.started = true;
					b.Call("Start", null);
				}
			}
			Each(behaviours, "FixedUpdate");
			foreach (Rigidbody2D body in bodies)
			{
				if (!body.gameObject.activeInHierarchy)
					continue;
				body.velocity = body.velocity * (1 / (1 + body.drag * Time.deltaTime));
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			Each(behaviours, "Update");
			MonoBehaviour.StepRoutines();
			MonoBehaviour.StepInvokes();
			Object.DestroyPending();
			if (Application.pendingLevel >= 0)
				LoadPending();
			Input.down = Input.up = false;
		}

		static void Each(List<MonoBehaviour> behaviours, string message)
		{
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.live && b.started)
					b.Call(message, null);
			}
		}

		static void LoadPending()
		{
			int level = Application.pendingLevel;
			Application.pendingLevel = -1;
			foreach (GameObject root in GameObject.roots.ToArray())
			{
				if (!root.kept)
					root.DestroyNow();
			}
			Application.loadedLevel = level;
			building++;
			levels[level]();
			building--;
			foreach (GameObject root in GameObject.roots.ToArray())
				root.Wake();
		}
	}
}
