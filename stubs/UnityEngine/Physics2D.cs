// Stand-in for the Unity engine's 2D physics (not real physics): box colliders, a line cast that hits
// the box holding its end point, and bodies whose velocity Host moves each fixed step.
using System;

namespace UnityEngine
{
	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;
		public void AddForce(Vector2 force) { velocity = velocity + force * Time.deltaTime; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			foreach (GameObject root in GameObject.roots.ToArray())
			{
				if (!root.activeSelf)
					continue;
				foreach (BoxCollider2D box in root.GetComponentsInChildren<BoxCollider2D>())
				{
					Vector3 centre = box.transform.position;
					if (box.enabled && (layerMask & (1 << box.gameObject.layer)) != 0
						&& Math.Abs(end.x - centre.x) <= box.size.x / 2 && Math.Abs(end.y - centre.y) <= box.size.y / 2)
						return new RaycastHit2D { collider = box };
				}
			}
			return new RaycastHit2D();
		}
	}
}
