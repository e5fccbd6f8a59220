/*
 * Drives one opponent rider beside the player. Once handleArrow.start is set and the opponent has
 * not crashed, FixedUpdate reads the player's crash flag from the current scene's control
 * component, holds the opponent back when it pulls ahead, nudges it in from the lane edges, spins
 * the wheels and returns to the race animation when idle; a crashed opponent is held still. Update
 * casts short side rays and, on a Player-tagged hit, picks an attack or punch at random. Invoke
 * callbacks re-arm each move after its clip length.
 */
using UnityEngine;

public class Opponentendless : MonoBehaviour {
		
		bool playerCrashed,start;
		
		public Transform player;
		public Transform opponent;
		public bool crashed;
		public AnimationClip punch;
		public AnimationClip idle;
		public AnimationClip attack;
		public AnimationClip stunt;
		public AnimationClip race;
		bool attackOnce,punchOnce;
		public bool isAttacking;
		public bool unstability;
		public Transform wheelFL;
		public Transform wheelRL;
	 	bool left,right;
		float xposition;
		// Use this for initialization
		void Start () {
			left=right=false;
				crashed = false;
				isAttacking = false;
				unstability = false;
				attackOnce = punchOnce=true;
				// Each clip gets its own layer from 1 to 4, and punch and attack play at double
				// speed.
				opponent.animation[punch.name].layer=1;
				opponent.animation[attack.name].layer=2;
				opponent.animation[stunt.name].layer=3;
				opponent.animation[race.name].layer = 4;
				opponent.animation.Play(race.name, PlayMode.StopAll);
				opponent.animation[punch.name].speed = 2;
				opponent.animation[attack.name].speed=2;
				xposition = transform.position.x;
				// Lane flags are set only when the starting x equals one of these two values
				// exactly; any other start leaves both false.
				if(xposition==7.462253f){
					right= true;
				}else if(xposition==-1.648953f){
					left = true;
				}
		}
		void FixedUpdate(){
				if(handleArrow.start && !crashed)
				{			
						if(Application.loadedLevelName.Equals("endlessMode")){
								playerCrashed = player.GetComponent<endlessmodeControl> ().crash;
						}
						if (Application.loadedLevelName.Equals ("heavybikeGame")) {
								// start is assigned only in this branch, so the lane nudges below
								// run only in the heavybikeGame scene.
								start = endlessTallguyControl.startGame;
								playerCrashed = player.GetComponent<endlessTallguyControl> ().crash;
						}
						if (transform.position.z - player.position.z >= 2f) {
								// With a lead of 2 to 5 units the opponent moves back 1 unit per
								// step; e.g. a lead of 4.5 goes to 3.5, 2.5, then 1.5 and stops.
								if (transform.position.z - player.position.z <= 5 && !playerCrashed) {
										transform.position -= new Vector3 (0, 0, 1);
								}
						}
						if (start) {
								if (left) {
										if (transform.position.x <= -1.8f) {
												transform.position += new Vector3 (0.1f, 0, 0);
										}
								}
						}
						if (start) {
								if (right) {
										if (transform.position.x >= 7.6f) {
												transform.position -= new Vector3 (0.1f, 0, 0);
										}
								}
						}
					
						// In FixedUpdate Time.deltaTime returns the fixed step, so at 0.02 seconds
						// each wheel turns 20 degrees per step.
						wheelFL.Rotate (0, 0, 1000 * Time.deltaTime);
						wheelRL.Rotate (0, 0, 1000 * Time.deltaTime);
					
						if (!crashed && !isAttacking && !unstability) {
								opponent.animation.Play (race.name, PlayMode.StopAll);
						}
				}
                   if(crashed){
                transform.rigidbody.velocity = Vector3.zero;
                transform.rigidbody.angularVelocity = Vector3.zero;
            }
	}
		
		void Update () {
			
			// playerCrashed is refreshed only in FixedUpdate, so Update acts on the last physics
			// step's value.
			if(!playerCrashed){
					RaycastHit hit;
					Debug.DrawRay(opponent.position + new Vector3(0.4f,1.0f,0),Vector3.right * 1.5f,Color.red);
					if(Physics.Raycast(opponent.position+new Vector3(0.4f,1.0f,0),Vector3.right,out hit,1.5f))
					{
							Debug.DrawRay(opponent.position,Vector3.right ,Color.red);
							if(hit.collider.tag.Contains("Player"))
							{
							// Integer Random.Range excludes the upper bound, so rand is 0 (attack)
							// or 1 (punch) with equal odds.
							int rand = Random.Range(0,2);
								if(rand==0){
								isAttacking=true;
								if(attackOnce){
									attackOnce=false;
									// Before the attack a scale x of -1.5 or lower is negated,
									// e.g. -2 becomes 2; the punch below negates 1.5 or higher
									// instead, and the left ray uses the opposite pairing.
									if(transform.localScale.x<=-1.5f){
											Vector3 localScale = transform.localScale;
											localScale.x *= -1;
											transform.localScale = localScale;
									}
									// isAttacking stays true until attackOn runs after the clip
									// length, which also re-arms attackOnce.
									Invoke("attackOn",attack.length);
								opponent.animation.Play(attack.name, PlayMode.StopAll);
								}
							}
								else if(rand==1){
								isAttacking=true;
								if(punchOnce){
									punchOnce=false;
									if(transform.localScale.x>=1.5f){
									Vector3 localScale = transform.localScale;
									localScale.x *= -1;
									transform.localScale = localScale;
										}
									opponent.animation.Play(punch.name, PlayMode.StopAll);
									Invoke("punchOn",punch.length);
								}
								}
							}
					}
					if(Physics.Raycast(opponent.position+new Vector3(-0.4f,1.0f,0),Vector3.left ,out hit,1.5f))
					{
							 
							Debug.DrawRay(opponent.position + new Vector3(-0.4f,1.0f,0),Vector3.left * 5,Color.red);
							if(hit.collider.tag.Contains("Player"))
							{
								int rand = Random.Range(0,2);
								if(rand==0){
								isAttacking=true;
								if(attackOnce){
									attackOnce=false;
											if(transform.localScale.x>=1.5f){
									Vector3 localScale = transform.localScale;
									localScale.x *= -1;
									transform.localScale = localScale;
										}
									Invoke("attackOn",attack.length);
									opponent.animation.Play(attack.name, PlayMode.StopAll);
									}
							
								}else if(rand==1){
								isAttacking=true;
								if(punchOnce){
									punchOnce=false;
									if(transform.localScale.x<=-1.5f){
									Vector3 localScale = transform.localScale;
									localScale.x *= -1;
									transform.localScale = localScale;
										}
								opponent.animation.Play(punch.name, PlayMode.StopAll);
								Invoke("punchOn",punch.length);
								}
								}
							}
					}
		}
		}
		void attackOn(){
				attackOnce = true;
				isAttacking = false;
		}
		void punchOn(){
				punchOnce=true;
				isAttacking=false;
		}	
}
