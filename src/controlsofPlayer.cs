/*
 * On each physics step, groundHit records whether a collider lies within one unit below the
 * object.
 */
using UnityEngine;

public class controlsofPlayer : MonoBehaviour {
		public bool groundHit;

		void FixedUpdate () {
				RaycastHit hit;
				groundHit = Physics.Raycast (transform.position, -Vector3.up, out hit, 1f);
		}
}
