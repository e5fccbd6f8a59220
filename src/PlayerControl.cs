/*
 * Start sets the shared static flags: a game has started and the player is alive.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
		public static bool isdead;
		public static bool startGame;
		public bool crash;
		public bool lapCompletebool;

		void Start () {
				startGame = true;
				isdead = false;
		}
}
