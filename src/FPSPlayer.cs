using UnityEngine;

public class FPSPlayer : MonoBehaviour {

	public float hitPoints = 100;
	public float maximumHitPoints = 100;
	public bool dead;

	public void ApplyDamage (float damage)
	{
		if(dead)
			return;
		hitPoints -= damage;
		if(hitPoints <= 0)
		{
			hitPoints = 0;
			// While a revive video is on offer the player waits at 0 behind the video dialog.
			if(VideoAd.instance.show && !VideoAd.instance.videoRequested)
			{
				LevelControl.instance.VideoDialog(true);
				return;
			}
			dead = true;
			LevelControl.instance.GameStatusChange(GameStatus.Failed);
		}
	}
}
