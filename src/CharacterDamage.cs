using UnityEngine;

/// <summary>
/// An enemy's health, on the AI object that is child 0 of the enemy's root.
/// </summary>
public class CharacterDamage : MonoBehaviour {

	public float hitPoints = 100;
	public bool respawnObject;
	float startHitPoints;

	void Awake ()
	{
		startHitPoints = hitPoints;
	}

	public void ApplyDamage (float damage)
	{
		if(hitPoints <= 0)
			return;
		hitPoints -= damage;
		if(hitPoints > 0)
			return;
		SendMessage("Die");
		GameScores.instance.kills++;
		if(respawnObject)
		{
			// The root waits, hidden, for EnemiesController to bring it back.
			hitPoints = startHitPoints;
			GetComponent<EnemyAI>().SetUpRespawn();
			transform.parent.gameObject.SetActive(false);
		}
		else
		{
			Destroy(transform.parent.gameObject);
		}
	}
}
