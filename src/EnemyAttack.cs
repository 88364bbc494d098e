using UnityEngine;
using System.Collections;

/// <summary>
/// Hitscan rifle: one raycast per shot from forward, shootingDelay apart, with a 2.2 s reload once
/// the clip is empty.
/// </summary>
public class EnemyAttack : MonoBehaviour {
	/// <summary>
	/// Mask value 3 selects layers 0 and 1.
	/// </summary>
	public LayerMask mask = 3;
	public float attackRange = 50; // how far each bullet can travel
	public float damage = 60; // damage of each bullet
	public float shootingDelay = 0.83f; // delay between each bullet in AI(apart from range of FPS Sniper)
	public ParticleEmitter bulletTracer; // bullet particle, simple effect
	private float lastShootingTime;
	public Transform Player, forward;
	public AudioClip fireSound,reloadSound;
	[HideInInspector]
	public bool reloading = false;
	private AnimationController anim;
	public float bulletsLeft = 30; // after wach clip counter decreases, left in current clip
	public float bulletsperclip = 30; // bullets per charger
	public GameObject muzzle; // gun flame
	public bool delayBeforeReload = false; // used in close combat

	void Start () {
		Player = Player == null ? GameObject.FindGameObjectWithTag ("FPSCamera").transform : Player;
		anim = GetComponent<AnimationController>();
	}
	private bool isFirstFire = true;


	public void Fire(bool sniper = false){ // sniper, for future use
		
		if (!sniper) {
			// The first call only starts the timer, so the first shot comes shootingDelay later,
			// e.g. 0.83 s.
			if(isFirstFire){lastShootingTime = Time.time;isFirstFire=false;}
			// if bullets present?
			if (Time.time - lastShootingTime >= shootingDelay && bulletsLeft > 0) {
				lastShootingTime = Time.time;
				muzzle.SetActive (true);
				
				FireOneShot ();
				// Muzzle flash shows for 0.1 s per shot.
				Invoke ("MuzzleOff", .1f);
								
			}
			// if bullets left zero, go for reload
			else if (bulletsLeft <= 0 && !reloading) {
				StartCoroutine("Reload");
			}
			
		} else {
			
			if(isFirstFire){lastShootingTime = Time.time;isFirstFire=false;}
			if (Time.time - lastShootingTime >= shootingDelay && bulletsLeft > 0) {
				lastShootingTime = Time.time;
				muzzle.SetActive (true);
				
				FireOneShot ();
				Invoke ("MuzzleOff", .1f);
				
			}
			// if bullets left zero, go for reload
			else if (bulletsLeft <= 0 && !reloading) {
				StartCoroutine("Reload");
			}
			
		}
	}
	
	
	
	/// <summary>
	/// The reloading flag blocks re-entry and tells EnemyAI to take cover. The timer is reset at
	/// the end, so the next shot waits a full shootingDelay.
	/// </summary>
	private IEnumerator Reload(){
		// if in middle of a reload, ignore
		if (reloading) {
			yield break;
		}
		
		// flag, for re-position after reload
		reloading = true;
		
		// dont do reload at the time when in melle mode
		if (!delayBeforeReload) {
			
			//reload, get back bullets
			anim.locked = false; 
			anim.UpdateAnimation (AnimationType.reload);
			
		}
		// Locked for the whole wait so other animations cannot override the reload; with
		// delayBeforeReload the reload clip is skipped but the lock still applies.
		anim.locked = true;
		
		// if has sound, play
		if (reloadSound) {PlaySound.PlayClipAtPoint(reloadSound,transform.position,1);}
		
		// wait for anims
		yield return new WaitForSeconds(2.2f);
		
		// get back bullets
		bulletsLeft = bulletsperclip;
		
		// delay before next bullet
		lastShootingTime = Time.time;
		anim.locked = false;
		// lift reload flag
		reloading = false;
		
	}
	
	
	// One bullet Reduces on each call
	public void FireOneShot() {
		// animation
		anim.UpdateAnimation (AnimationType.fire);
		if (fireSound) {PlaySound.PlayClipAtPoint(fireSound,transform.position,1);}
		
		// reduce count
		bulletsLeft -= 1;
		RaycastHit hit;
		// The shot follows forward's facing, not a line to the player, so it hits only if the
		// muzzle points at them.
		if (Physics.Raycast(forward.position, forward.forward, out hit, attackRange, mask)) {
			
			Debug.DrawLine(forward.position, hit.point, Color.red);
			EmitFireParticle();
			
			// Anything tagged Player must carry FPSPlayer.
			if (hit.collider.tag == "Player") {
				// apply damage to player
				hit.collider.gameObject.GetComponent<FPSPlayer>().ApplyDamage (damage);
			} else if (hit.collider.name == "Cube") {
				// if lantern, break
				Destroy (hit.collider.transform.parent.gameObject);
			}
		}
	}
	
	
	// bullet partciles
	private void EmitFireParticle()
	{
		bulletTracer.Emit();
	}
	
	// muzzle floh setActive(false)
	private void MuzzleOff(){
		muzzle.SetActive (false);
	}

	// for future use
	// can be used to bounce bullets or bouncing simulation
	private void RayCastDetection(){
		RaycastHit hit;
		Physics.Raycast(transform.position,transform.forward,out hit);
		
		Vector3 dir = hit.point - transform.position;
		Vector3 r = Vector3.Reflect(dir,hit.normal);
		
		Debug.DrawLine(transform.position,hit.point,Color.green);
		Debug.DrawRay(hit.point,r,Color.red);
	}

}
