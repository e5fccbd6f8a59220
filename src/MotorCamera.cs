/*
 * Chase camera: while followPlayer is set, yaw smooth-damps toward the target's yaw plus 180
 * degrees (or 0 when reverse is set), pitch is fixed, and the camera sits along its back direction
 * from a point 3 units above the target. AdjustLineOfSight pulls it closer when something in
 * lineOfSightMask blocks that line. FixedUpdate eases distance down after a boost and restores
 * time scale. The flags are static, so they are shared by every camera instance.
 */
using UnityEngine;

public class MotorCamera : MonoBehaviour
{
	public Transform target;  
	public float smooth = 0.3f; 
	
	public float distance = 5.0f;
	
	public float haight = 5.0f;

	public float Angle = 20.0f;

	public Transform player;
	public static bool reverse;
	public static bool afterboost;
	public static bool followPlayer;
	private float yVelocity = 0.0F;
	private float xVelocity;
	public static int Switch;
	float backAngle;
	
	public LayerMask lineOfSightMask = 0;
	
	
	void Start()
	{	
			reverse = false;
			// Scene names containing "scene" start without following; other levels follow at once.
			if(Application.loadedLevelName.Contains("scene")){
				followPlayer = false;
			}else{
					followPlayer = true;
			} 
	}
	void Update(){
			if(followPlayer){
					if(reverse)
					{
							backAngle = 0;
					}
					else
					{
							backAngle = 180;
					}
					float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y,target.eulerAngles.y + backAngle,ref yVelocity,smooth);
			float xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x,target.eulerAngles.x + Angle,ref xVelocity,smooth);
			
			transform.eulerAngles = new Vector3 (28.955f,yAngle,0f);

			Vector3 dir = transform.rotation * -Vector3.forward; // update the camera's direction

			// With the default mask of 0 the ray can hit nothing, so the camera stays at the full
			// distance.
			float hitDistance = AdjustLineOfSight(target.position + new Vector3 (0, 3f, 0), dir);
			transform.position = target.position + new Vector3 (0, 3f, 0) + dir * hitDistance;
					}
	}
	
	
	void FixedUpdate()
	{
			if(afterboost)
			{
					// E.g. from 9 the distance shrinks by 0.05 per step and reaches 8 after about
					// 20 steps, when time scale goes back to 1 and the flag clears.
					if(distance>8)
					{
							distance-=0.05f;
					}
					if(distance<=8)
					{
							Time.timeScale=1;
							afterboost=false;
					}
					
			}
	}
	
	void OnGUI()
	{
	}
		
		
		// Adjusts the camera position depending on line of site.
		// Handles Geometry as well as anything that is in the lineOfSightMask layer mask you specify.
		float AdjustLineOfSight(Vector3 target, Vector3 direction)
		{
				RaycastHit hit;
				if (Physics.Raycast (target, direction, out hit, distance, lineOfSightMask.value))
				{
						return hit.distance;
				}
				else
				{
						return distance;
				}
		}
}
