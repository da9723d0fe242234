/*
 * Moves its object right at speed units per second.
 */
using UnityEngine;

public class BodyMove : MonoBehaviour {
	public float speed = 1f;

	void Update () {
		transform.position = transform.position + Vector3.right * speed * Time.deltaTime;
	}
}
