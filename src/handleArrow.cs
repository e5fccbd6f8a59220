/*
 * Start raises the shared static start flag when the object first runs.
 */
using UnityEngine;

public class handleArrow : MonoBehaviour {
		public static bool start;

		void Start () {
				start = true;
		}
}
