/*
 * Drives an enemy that alternates between hiding and attacking. At game start, a level 2+ enemy
 * calls doCommand(0), which flips toHide and raises moveFlag; Update then starts either HideEnemy
 * or AttackPlayer once and clears the flag. Because toHide starts true, the first round is an
 * attack. Its random shot limit calls doCommand again to hide, and after four seconds HideEnemy's
 * own doCommand returns the enemy to attacking. Level 1 enemies attack at once and never hide.
 * Each shot that raycasts onto the player takes 5 from the shared PlayerHealth.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class TerrorBehaviour2 : MonoBehaviour
{
		private bool isFirstTime;
		public int enemyLevel;
		private State currentState = State.Idlle;
		private int currentPathType = 0;
		private int currentPathNo = 0;
		private int currentcommandno = 0;
		private Transform[] waypoints;
		private int waypointId = 0;
		private bool moveFlag = false;
		public string IdleactName;
		public Transform HidePoint;
		public Transform AttackPoint;
		private float tmpMoveSpeed = 0;
		private float pauseT = 0;
		private bool pauseFlag = false;
		private float setPauseTime = 0;
	
		public bool autoattackplayerflag = false;
	
		public GameObject bullet;
		public Transform shotPos;
		public AudioSource shotAudio;
		/// <summary>
		/// Start does not assign this, so it must be set from outside. AttackPlayer stops looping
		/// when it is null.
		/// </summary>
		public Transform target;
		
		private bool startaction = false;
		
		public string shootStyle = "ShootForward";
		
		public float rotationSpeed = 5.0f;
		public float moveSpeed = 0f;
		public float rotInterpolation = 10.0f;
		public float shotRange = 100.0f;
		public float shotDelay = 0.5f;
		public float shootAccuracy = 1.5f;
		
		private bool shotFlag = false;
		
		private bool inRange = false;
		
		private bool shotFirstTime = false;
		private bool idleFirstTime = false;
		
		private bool isHideEnabled = false;

		/// <summary>
		/// Flipped by every ordinary doCommand; Update reads it to choose between hiding and
		/// attacking.
		/// </summary>
		private bool toHide = true;

		private CharacterController characterCtrl;
		private Transform myTransform;
		
		public Slider slider;
		
		public GameObject blood;
		
		private Vector3 direction;
		private Vector3 forward;
		private float speedModifier;
		private int cnt = 0;
		private float distance = 0f;
		private int shootcount = 0;
		private string animName;
		private float moveSpd = 0;
		
		void Start ()
		{
				currentState = State.Idlle;
				
				if (autoattackplayerflag == true) {
						autoattackplayerflag = false;
				}
				characterCtrl = GetComponent<CharacterController>();
				myTransform = transform;
				// Death clips are sped up tenfold.
				GetComponent<Animation> () ["SlowmotionDieShooting"].speed = 10f;
				GetComponent<Animation> () ["SlowmotionDieSitting"].speed = 10f;
				GetComponent<Animation> () ["SlowmotionDieStanding"].speed = 10f;
				GetComponent<Animation> () ["SlowmotionDieWalking"].speed = 10f;
				isFirstTime = true;
				isHideEnabled = true;
		}
	
		public void setAttack ()
		{
				//== attack the player ==
				autoattackplayerflag = true;
		}
	
		void IdleAction (string IdleactName)
		{
				GetComponent<Animation> ().CrossFade (IdleactName);
				waypointId = 0;
				print (currentPathNo + ":" + currentPathType);
				StartCoroutine (CheckingAction ());
		}

		private IEnumerator CheckingAction ()
		{
				yield return new WaitForSeconds (8);
				moveFlag = true;
				currentPathType++;
		}
	
		public int getCurcommandNO ()
		{
				return currentcommandno;
		}
	
		public int getCurpathNO ()
		{
				return currentPathNo;
		}
	
		public void SetPauseAnimation (float pauseTime)
		{
				pauseT = pauseTime;
				pauseFlag = true;
				setPauseTime = Time.time;
				GetComponent<Animation> ().enabled = false;
				tmpMoveSpeed = moveSpeed;
				moveSpeed = 0;		
		}
	
		void Update ()
		{
				// Runs once after the game starts. Level 1 enemies go straight to AttackPlayer,
				// and since the shot limit needs level 2+, they stay there.
				if (GameManager.Instance.isGameStart && isFirstTime) {
						if (enemyLevel > 1) {
								doCommand (0);
						} else {
								StartCoroutine ("AttackPlayer");
						}
						isFirstTime = false;
				}
				if (pauseFlag == true && Time.time - setPauseTime > pauseT) {
						pauseFlag = false;
						GetComponent<Animation> ().enabled = true;
						moveSpeed = tmpMoveSpeed;
				}
				//==== move and look around the waypoints ===
				if (moveFlag == true) {
						// moveFlag is cleared right after this, so each command starts exactly one
						// coroutine.
						if (toHide)
							{
								StartCoroutine("HideEnemy");
							}
						else
							{
								StartCoroutine("AttackPlayer");
							}
						moveFlag = false;
						shotFirstTime = false;
				}
		}
	
		IEnumerator ShotAnimChange ()
		{
				// Unlike the fixed clip elsewhere, the shooting animation here comes from
				// shootStyle.
				GetComponent<Animation>().CrossFade(shootStyle);
				yield return new WaitForSeconds (0.5f);		
		}
	
		IEnumerator IdleAnimChange ()
		{
				GetComponent<Animation> ().CrossFade ("LookAround2");
				yield return new WaitForEndOfFrame ();		
		}

		IEnumerator ShotAction ()
		{
				shotAudio.Play ();
				Vector3 fwd = target.position + (Random.insideUnitSphere * shootAccuracy);
				Instantiate (bullet, shotPos.position, Quaternion.LookRotation (fwd - shotPos.position));
				RaycastHit hit;
				if (Physics.Raycast (shotPos.position, (fwd - shotPos.position).normalized, out hit, shotRange) && GameManager.Instance.isAttackPos) {
						if (hit.collider.tag == "Player") { 
								Debug.Log ("Player Hitted !");
								// Each hit costs 5 health and flashes the blood overlay.
								GameManager.Instance.PlayerHealth = GameManager.Instance.PlayerHealth - 5;
								StartCoroutine(showBlood()); 
						}
				}
				yield return new WaitForSeconds(Random.Range(shotDelay,shotDelay + 2));
				shotFlag = false;
		}
		/// <summary>
		/// Holds the fishing idle for four seconds, then calls doCommand(0), which flips toHide
		/// back to false so the next round is an attack.
		/// </summary>
		IEnumerator HideEnemy()
		{
				int hideXtime = Random.Range(2,5);
				GetComponent<Animation>().CrossFade("IdleFishing");
				yield return new WaitForSeconds(4f);
				doCommand(0);
		}
		IEnumerator AttackPlayer()
		{
				shootcount = 0;
				while (target != null) {
						//== rotate to target ==
						Vector3 lookPos = new Vector3(target.position.x,myTransform.position.y,target.position.z);
						myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(lookPos - myTransform.position), rotInterpolation * Time.deltaTime);
						
						distance = Vector3.Distance (target.position, myTransform.position);

						// == within range ? ==
						if (distance < shotRange) {
								if (shotFirstTime == false)
								    {
										StartCoroutine(ShotAnimChange());
										// == set to true == 
										shotFirstTime = true;
									}
								inRange = true;
								idleFirstTime = false;
						} 
						else {
								if (idleFirstTime == false)
								 {
										StartCoroutine(IdleAnimChange());
										idleFirstTime = true;
								}
								shotFirstTime = false;
								inRange = false;
						}
						if (inRange)
								{
										if (!shotFlag && target)
										{ 
												#region shootlimit
												shootcount++;
												// The integer Random.Range(4,6) gives 4 or 5 per
												// pass. A level 2+ enemy stops attacking on its
												// fifth or sixth shot and calls doCommand, which
												// sends it into hiding. The shot below still fires
												// on that pass.
												if (shootcount > Random.Range(4,6) && enemyLevel > 1)
													{
															StopCoroutine("AttackPlayer");
															GetComponent<Animation>().CrossFade("ShootForward");
															Debug.Log ("Bullets limit reached !");
															doCommand(0);
													}
												#endregion
												StartCoroutine (ShotAction ());
												shotFlag = true;
									}
						}
						yield return new WaitForFixedUpdate();
				}
		}

		/// <summary>
		/// Stops all animation first. Command 4 looks around, 5 shuts the enemy down, and anything
		/// else toggles hide/attack for Update to start on its next frame.
		/// </summary>
		public void doCommand (int command)
		{
				GetComponent<Animation> ().Stop ();
				if (command == 4) {
						StartCoroutine (LookingAround ());
				} 
				else if (command == 5) {
						GetComponent<Animation> ().enabled = false;
						moveFlag = false;
						this.enabled = false;
				}
				else {
						if (toHide == true)
							toHide = false;
						else 
							toHide = true;
						Debug.Log("Move Flag "+moveFlag);
						moveFlag = true;
				}
		}
	
		public void DeadAction ()
		{	
				// The other coroutines stop before the death starts, so it is not stopped with them.
				StopAllCoroutines ();
				StartCoroutine (DeathAction());
		}

		/// <summary>
		/// Disables the controller and child colliders, then picks a death clip from the state with
		/// over 60% blend weight. There is no delay before the clip starts.
		/// </summary>
		IEnumerator DeathAction ()
		{
				moveFlag = false;
				GetComponent<CharacterController>().enabled = false;
				foreach (Collider c in GetComponentsInChildren<Collider>()) {
						c.enabled = false;
				}
				foreach (AnimationState anim in GetComponent<Animation>()) {
						if (anim.enabled && anim.weight > 0.6f) {
								animName = anim.name;
						}
				}

				if (animName == "SitdownLookAround" || animName == "Fishing" || animName == "IdleFishing" || animName == "IdleSitdownOnce" || animName == "Standup" || animName == "StandupSlowly") {
						GetComponent<Animation>().CrossFade("SlowmotionDieSitting");
				}
				else if (animName == "Run"  || animName == "Run2" || animName == "InjuryRun" || animName == "Walking" || animName == "Walking2") {
						GetComponent<Animation>().CrossFade("SlowmotionDieWalking");
				}
				else if (animName == "ShootStand" || animName == "HittedShootPos" || animName == "ShootForward") {
						GetComponent<Animation>().CrossFade("SlowmotionDieShooting");
				}
				else {
						GetComponent<Animation>().CrossFade("SlowmotionDieStanding");
				}
				print("current anim: "+GetComponent<Animation>().GetClip("SlowmotionDieStanding"));
			// Schedules removal of the enemy two seconds from now, independent of the wait below.
			DestroyObject(this.gameObject,2f);
				// Waits the standing clip's length minus 0.3 s. For example, a 3 s clip gives 2.7
				// s, later than the two-second removal, in which case the lines after this do not
				// run.
				yield return new WaitForSeconds (GetComponent<Animation>().GetClip("SlowmotionDieStanding").length-0.3f);
				print("after wait");
				GetComponent<Animation>().enabled = false;
				this.enabled = false;
		}
	
		public void HittedAction ()
		{
				StartCoroutine (HittedAction1 ());
		}

		/// <summary>
		/// Plays a hit reaction matched to the dominant animation and zeroes speed. After the
		/// HittedShootPos clip length minus 0.1 s, an enemy that was running, or had nonzero speed,
		/// switches to the injured run at speed 2; any other enemy resumes its previous clip.
		/// </summary>
		IEnumerator HittedAction1 ()
		{
				foreach (AnimationState anim in GetComponent<Animation>()) {
						if (anim.enabled && anim.weight > 0.6f) {
								animName = anim.name;
						}
				}
				moveSpd = moveSpeed;
				if (animName == "SitdownLookAround" || animName == "Fishing" || animName == "IdleFishing" || animName == "IdleSitdownOnce" || animName == "Standup" || animName == "StandupSlowly") {
						GetComponent<Animation>().CrossFade("HittedSitdown");
						moveSpeed = 0f;
				}
				else if (animName == "ShootStand" || animName == "ShootPos" || animName == "ShootForward") {
						// The integer Random.Range(1,3) yields 1 or 2, an even split between the
						// two hit clips.
						if (Random.Range(1,3) == 1)
							{
								GetComponent<Animation>().CrossFade("HittedShootPos");
							}
						else
							{
								GetComponent<Animation>().CrossFade("HittedStand");
							}
						moveSpeed = 0;
				}
				else  {
						GetComponent<Animation>().CrossFade("HittedStand");
						moveSpeed = 0f;
				}
				yield return new WaitForSeconds(GetComponent<Animation>().GetClip("HittedShootPos").length-0.1f);
				if (animName == "Run" || animName == "Run2" || animName == "Walking" || animName == "Walking2" || animName == "InjuryRun" || moveSpd != 0f) {
						GetComponent<Animation>().CrossFade("InjuryRun");
					moveSpeed = 2.0f;
				}
				else
					GetComponent<Animation>().CrossFade(animName);
		}

		public int getcurPathtype ()
		{
				return currentPathType;
		}

		IEnumerator LookingAround ()
		{
				yield return new WaitForSeconds (0.2f);
				moveFlag = false;
				// Indexes 1 and 2 both choose SitdownLookAround, so it plays half the time.
				int idxx = Random.Range (0, 4);
				if (idxx == 0) {
						GetComponent<Animation> ().CrossFade ("LookAround2");
				} else if (idxx == 1) {
						GetComponent<Animation> ().CrossFade ("SitdownLookAround");
				} else if (idxx == 2) {
						GetComponent<Animation> ().CrossFade ("SitdownLookAround");
				} else {
						GetComponent<Animation> ().CrossFade ("IdleSitdownOnce");
				}
				yield return new WaitForSeconds (Random.Range (2f, 3f));
		}
		/// <summary>
		/// Shows the blood overlay for half a second and refreshes the health slider; the trailing
		/// wait only extends the coroutine.
		/// </summary>
		IEnumerator showBlood()
		{
				blood.SetActive(true);
				slider.value = GameManager.Instance.PlayerHealth;
				yield return new WaitForSeconds (0.5f);
				blood.SetActive(false);
				yield return new WaitForSeconds (0.5f);
		}
		private enum State
		{ // enumerator that named State
				Idlle,
				Runawayable,
				Hidable,
				Agressive
		}
	
}
