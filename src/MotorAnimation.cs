/*
 * Each physics step while the race is running, casts a forward ray from eventPoint to react to
 * opponents ahead. The ray points straight ahead when bikeScript reports ground contact, otherwise
 * tilted downward. A hit within 0.5 units at speed shifts the bike two units sideways, and a hit
 * within 5 units brakes the player body. Run state comes from static PlayerControl flags and this
 * object's PlayerControl component.
 */
using UnityEngine;

public class MotorAnimation : MonoBehaviour {
		
		public Transform player;
		public Transform playerRoot;
		public Transform eventPoint, backHit;
		private controlsofPlayer bikeScript;
		private Vector3 myPosition;
		private Quaternion myRotation;
		
		private float timer;
		public float RestTime=5;
		public bool fall;
		public bool stop;
		private int inc;
		// Use this for initialization
		void Start () {
			  myPosition = player.localPosition;
			  myRotation = player.localRotation;
			  bikeScript = transform.GetComponent<controlsofPlayer>();
		}
		

		
		// Update is called once per frame
		void FixedUpdate () {
			
			if(!PlayerControl.isdead && !transform.GetComponent<PlayerControl>().crash && PlayerControl.startGame && !transform.GetComponent<PlayerControl>().lapCompletebool){
					timer=Mathf.MoveTowards(timer,0,0.02f);
					timer=Mathf.MoveTowards(timer,0,0.02f);
					
					Vector3 fwd;

					if (bikeScript.groundHit) {
							fwd = eventPoint.TransformDirection (Vector3.forward);
					} else {
							fwd = eventPoint.TransformDirection (0, -0.25f, 1);
					}
					Debug.DrawRay(eventPoint.position, fwd);
					RaycastHit hit;
					if (Physics.Raycast (eventPoint.position, fwd, out hit, 0.5f)) {
						// Speed times 1.5 must reach 20, so the velocity magnitude has to be at
						// least about 13.33.
						if (transform.rigidbody.velocity.magnitude * 1.5f >= 20 && hit.collider.tag == "Opponent") {
							if (transform.GetComponent<PlayerControl> ().lapCompletebool) {
								transform.rigidbody.velocity = Vector3.zero;
								transform.rigidbody.angularVelocity = Vector3.zero;
							} else {
								// x in [-2.681872, 2.019657) moves 2 right and x in [2.019657,
								// 7.2) moves 2 left; e.g. x 0 becomes 2 and x 3 becomes 1, while
								// outside both ranges nothing moves.
								if (transform.position.x >= -2.681872f && transform.position.x < 2.019657f) {
										transform.position += new Vector3 (2, 0, 0);

								} else if (transform.position.x < 7.2f && transform.position.x >= 2.019657f) {
										transform.position -= new Vector3 (2, 0, 0);
								}
							}
						}	}

					if (Physics.Raycast(eventPoint.position, fwd, out hit, 5f))
					{
						if(hit.collider.tag=="Opponent")
						{

								if (transform.GetComponent<PlayerControl> ().lapCompletebool) {
										transform.rigidbody.velocity = Vector3.zero;
										transform.rigidbody.angularVelocity = Vector3.zero;
								} else {
										// Tests this object's forward speed but brakes the player
										// transform's body by 10 along z.
										if (transform.rigidbody.velocity.z >= 10f) {
												player.rigidbody.velocity -= new Vector3 (0, 0, 10);
										}
								}
												
						}
					}
								
					Debug.DrawRay(backHit.position, -Vector3.forward, Color.red);
		 		}
	}
	}
