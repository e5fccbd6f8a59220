/*
 * Holds only a public crash flag, which other code sets and reads.
 */
using UnityEngine;

public class endlessmodeControl : MonoBehaviour {
		public bool crash;
}
