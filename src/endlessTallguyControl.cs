/*
 * Start raises the shared static startGame flag; crash is a flag kept per object.
 */
using UnityEngine;

public class endlessTallguyControl : MonoBehaviour {
		public static bool startGame;
		public bool crash;

		void Start () {
				startGame = true;
		}
}
