using UnityEngine;

public class EnemiesController : MonoBehaviour {
	
	public GameObject[] enemies; // enemies prefabs holde. one scene has a fixed number of AI
	public float visibleDistance = 100f, respawnDistance = 100f; // distance beyond which the AI is deactivated, it the AI comes in this distance, it gets respawned
	
	void Start () {}
	
	void Update () {
		SetVisibleEnemies ();	// shows or hides idle enemies by distance
		RespawnEnemies ();		// respawn the killed dudes
	}
	
		
	public void SetVisibleEnemies(){
		foreach (GameObject enemy in enemies){
			if(enemy){
				// Each enemy root must hold EnemyAI on its first child.
				EnemyAI AI = enemy.transform.GetChild(0).GetComponent<EnemyAI>();
				// Only inactive enemies that are not waiting to respawn are shown or hidden;
				// active ones stay on.
				if(AI && !AI.goneOffline && !AI.amIActive()){ 
					if(Vector3.Distance(AI.Player.position,enemy.transform.position) < visibleDistance || IndicatorDistance.isShowingMap){
						enemy.SetActive(true);
					}else if(Vector3.Distance(AI.Player.position,enemy.transform.position) > visibleDistance){
						enemy.SetActive(false);
					}
				}
			}
		}
	}
	
	public void RespawnEnemies(){
		foreach (GameObject enemy in enemies){
			if(enemy){
				EnemyAI AI = enemy.transform.GetChild(0).GetComponent<EnemyAI>();
				if(AI && AI.goneOffline){ 
					// Respawn waits until the player is farther than respawnDistance, so the enemy
					// reappears out of close range.
					if(Vector3.Distance(AI.Player.position,enemy.transform.position) > respawnDistance){
						enemy.SetActive(true); 
						AI.UpdateRespawn();
						print ("respawning....");
					}
				}
			}
		}
	}
	
	
	
	
	
}
