/*
 * Builds a CoverPoint for each child of the first child transform, then searches across frames for
 * the unoccupied point nearest a position and publishes it in selectedPoint, which callers poll
 * until it is non-null. The current best candidate stays marked occupied during the search, so
 * concurrent searches skip it.
 */
using UnityEngine;
using System.Collections;

public class EnemiesCoverPointsManager : MonoBehaviour {

	public CoverPoint[] allPoints;
	[HideInInspector]
	public CoverPoint selectedPoint;
	public static EnemiesCoverPointsManager instance;
	
	void Awake(){instance = this;}
	
	void Start () {
		allPoints = new CoverPoint[transform.GetChild(0).childCount];
		for(int i=0; i < transform.GetChild(0).childCount; i++){
			allPoints[i] = new CoverPoint();
			allPoints[i].Parent = transform.GetChild(0).GetChild(i);
			allPoints[i].occupied = false;
			if(allPoints[i].safePoint == null){
				allPoints[i].safePoint = allPoints[i].Parent.GetChild(0);
			}
			if(allPoints[i].firingPoint == null){
				allPoints[i].firingPoint = allPoints[i].Parent.GetChild(1);
			}
		}
	}

	

	public IEnumerator GetClosestCoverPoint(Vector3 pos){
		selectedPoint = null;
		CoverPoint closest = null;
		foreach (CoverPoint point in allPoints){
			if(!point.occupied){
				if(closest == null){
					closest = point;
					closest.occupied = true;
				}
				if(Vector3.Distance(closest.Parent.position,pos) > Vector3.Distance(point.Parent.position,pos)){
					closest.occupied = false;
					closest = point;
					closest.occupied = true;
				}	
			}
			yield return new WaitForSeconds(0f);
		}
		
		// If every point was occupied, the search restarts, and selectedPoint stays null until a
		// point frees up.
		if(closest == null){
			StartCoroutine(GetClosestCoverPoint(pos));
		}else{
			selectedPoint =closest;
			selectedPoint.occupied = true;
			selectedPoint.Parent.GetComponent<LookAtTarget>().enabled = true;
		}
	}
}
