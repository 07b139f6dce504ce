/*
 * Makes tail segments trail the head along a path of breadcrumb points spaced segmentSpacing
 * apart. Start records the head and every segment position, so the list holds segments.Length + 1
 * points, and that count never changes. LateUpdate adds a crumb at the head once it has moved far
 * enough, then places each segment between two crumbs, smoothed and turned to face along the path.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ogon : MonoBehaviour {

	public Transform head;
	public Transform[] segments;
	private List<Vector3> breadcrumbs;
	public float segmentSpacing;
	
	public Vector3 Vel = Vector3.zero;
	public Vector3 Vel2 = Vector3.zero;
	private Vector3[] Vels;

	void Start () {
		
		breadcrumbs = new List<Vector3>();
		Vels = new Vector3[segments.Length];
		
		breadcrumbs.Add(head.position);
		
		for(int i=0; i<segments.Length; i++){
			breadcrumbs.Add(segments[i].position);
		}
		
	}

	void LateUpdate () {
		
	
		float distance = (head.transform.position - breadcrumbs[0]).magnitude;
		
		// Dropping the oldest crumb while inserting the newest keeps the list length fixed, which
		// the i+1 reads below rely on.
		if (distance >= segmentSpacing){
			
			breadcrumbs.RemoveAt(breadcrumbs.Count-1);
			
			breadcrumbs.Insert(0, head.transform.position);
			
			// Keeps the overshoot: spacing 2 and distance 2.5 give 0.5, so each segment sits a
			// quarter of the way along its gap.
			distance %= segmentSpacing;
			
		}

		if (distance != 0){
			
			Vector3 newPos = Vector3.Lerp(breadcrumbs[1], breadcrumbs[0], distance / segmentSpacing)  ;
			
			segments[0].transform.position = Vector3.SmoothDamp(segments[0].transform.position, newPos, ref Vel, 0.02f);
			
			Vector3 vectorToTarget = breadcrumbs[0] - breadcrumbs[1];
			float angleZ = Mathf.Atan2(vectorToTarget.y , vectorToTarget.x) * Mathf.Rad2Deg ;
			
			segments[0].eulerAngles = new Vector3(segments[0].eulerAngles.x, segments[0].eulerAngles.y, angleZ);
			
			for (int i=1; i < segments.Length; i++){
				
				newPos = Vector3.Lerp(breadcrumbs[i+1], breadcrumbs[i], distance / segmentSpacing);
				
				segments[i].transform.position = Vector3.SmoothDamp(segments[i].transform.position, newPos, ref Vels[i], 0.01f);
			
				vectorToTarget = breadcrumbs[i] - breadcrumbs[i+1];
				angleZ = Mathf.Atan2(vectorToTarget.y , vectorToTarget.x) * Mathf.Rad2Deg ;
				
				segments[i].eulerAngles = new Vector3(segments[i].eulerAngles.x, segments[i].eulerAngles.y, angleZ);
			}
			
		}
		
	}

}
