/*
 * Drives one enemy. Once GameManager reports the game started, a level 1 enemy attacks from where
 * it stands. Higher levels run along one of three random waypoint paths and, on reaching each
 * waypoint, stop and start AttackPlayer. AttackPlayer turns toward the Player-tagged target and
 * fires while it is within shotRange, with shotFlag letting only one ShotAction run at a time.
 * Each raycast hit on the player takes 3 from the shared PlayerHealth. At level 2 and up, a random
 * shot limit sends the enemy back to doCommand(0) for a new path. HittedAction, DeadAction and
 * SetPauseAnimation are called from outside.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class TerrorBehaviour1 : MonoBehaviour
{
		private bool isFirstTime;
		private bool isHide;
		public int enemyLevel;
		public string shootStyle = "ShootForward";
		public float rotationSpeed = 5.0f;
		public float moveSpeed = 0f;
		public float rotInterpolation = 10.0f;
		/// <summary>
		/// Used twice: AttackPlayer fires only while the target is closer than this, and
		/// ShotAction's damage raycast reaches no farther.
		/// </summary>
		public float shotRange = 100.0f;
		/// <summary>
		/// Lower bound of the pause after each shot: ShotAction waits a random time between
		/// shotDelay and shotDelay + 2 seconds (0.5 to 2.5 by default) before the next shot is
		/// allowed.
		/// </summary>
		public float shotDelay = 0.5f;
		/// <summary>
		/// Radius of the random aim offset. A shot aims at target.position plus a point inside a
		/// sphere of this radius, so larger values scatter shots wider.
		/// </summary>
		public float shootAccuracy = 1.5f;
	
		private State currentState = State.Idlle;
		private int currentPathType = 0;
		private int currentPathNo = 0;
		private int currentcommandno = 0;
		/// <summary>
		/// The path currently followed, assigned by SetWaypoints from one of the three
		/// attackwaypoints arrays. Update indexes it with waypointId.
		/// </summary>
		private Transform[] waypoints;
		private int waypointId = 0;
		/// <summary>
		/// While true, Update faces the enemy toward waypoints[waypointId] and moves it forward
		/// each frame.
		/// </summary>
		private bool moveFlag = false;
		public string IdleactName;
		public Transform[] attackwaypoints1;
		public Transform[] attackwaypoints2;
		public Transform[] attackwaypoints3;
		/// <summary>
		/// Saved speed and timing for SetPauseAnimation. Update restores both once pauseT seconds
		/// have passed since setPauseTime.
		/// </summary>
		private float tmpMoveSpeed = 0;
		private float pauseT = 0;
		private bool pauseFlag = false;
		private float setPauseTime = 0;
	
		public bool autoattackplayerflag = false;
	
		public GameObject bullet;
		public Transform shotPos;
		public AudioSource shotAudio;
		public Transform target;
		
		private bool startaction = false;
		
		/// <summary>
		/// True while a ShotAction is running. AttackPlayer starts a new shot only when it is
		/// false, so shots never overlap.
		/// </summary>
		private bool shotFlag = false;
		
		private bool inRange = false;
		
		/// <summary>
		/// These flags make the shooting and idle animation changes happen once per entry into or
		/// out of range, instead of on every loop step.
		/// </summary>
		private bool shotFirstTime = false;
		private bool idleFirstTime = false;
		
		private bool isHideEnabled = false;
		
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
		/// <summary>
		/// Name of the dominant animation state, recorded by DeathAction and HittedAction1 to pick
		/// a matching reaction clip.
		/// </summary>
		private string animName;
		/// <summary>
		/// Speed before a hit reaction, kept so HittedAction1 can tell whether the enemy was
		/// moving.
		/// </summary>
		private float moveSpd = 0;
		
		void Start ()
		{
				currentState = State.Idlle;
				
				if (autoattackplayerflag == true) {
						autoattackplayerflag = false;
				}
				characterCtrl = GetComponent<CharacterController>();
				myTransform = transform;
				// Death clips play at double speed. DeathAction divides the standing death clip's
				// length by this speed to time its final wait.
				GetComponent<Animation> () ["SlowmotionDieShooting"].speed = 2f;
				GetComponent<Animation> () ["SlowmotionDieSitting"].speed = 2f;
				GetComponent<Animation> () ["SlowmotionDieStanding"].speed = 2f;
				GetComponent<Animation> () ["SlowmotionDieWalking"].speed = 2f;
				isFirstTime = true;
				isHideEnabled = true;
				shotFirstTime = false;
				// An object tagged Player must exist when this runs; it becomes the aim and range
				// target.
				target = GameObject.FindGameObjectWithTag("Player").transform;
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
				// After eight seconds of idling, this starts waypoint movement and advances the
				// path type counter.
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
	
		/// <summary>
		/// Freezes the enemy for pauseTime seconds by disabling its Animation and zeroing
		/// moveSpeed; Update undoes both. A second call before the pause ends saves the
		/// already-zeroed speed, so 0 is restored.
		/// </summary>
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
				// Mirrors the shared player health on this enemy's slider every frame.
				slider.value = GameManager.Instance.PlayerHealth;
				// Runs on the first frame after the game starts, and only then. Level 2+ enemies
				// set out on a path; level 1 enemies attack in place.
				if (GameManager.Instance.isGameStart && isFirstTime) {
						if (enemyLevel > 1) {
								doCommand (0);
						} else {
								StartCoroutine ("AttackPlayer");
						}
						isFirstTime = false;
				}
				// Ends a pause. For example, pauseT 1.5 set at time 10 is released on the first
				// frame after time 11.5.
				if (pauseFlag == true && Time.time - setPauseTime > pauseT) {
						pauseFlag = false;
						GetComponent<Animation> ().enabled = true;
						moveSpeed = tmpMoveSpeed;
				}
				//==== move and look around the waypoints ===
				if (moveFlag == true) {
						// Below 100 hp the injured run is used. The Translate below moves the
						// enemy 2 units per second whatever moveSpeed is set to.
						if (transform.GetComponent<Status> ().hp < 100)
								{
										GetComponent<Animation>().CrossFade("InjuryRun");
										moveSpeed = 2.0f;
								}
						else
								{
										GetComponent<Animation>().CrossFade("Run2");
										moveSpeed = 3.0f;
								}
						gameObject.transform.LookAt (waypoints [waypointId].transform);
						transform.Translate (0, 0, 2 * Time.deltaTime);
						// Within 2 units of the current waypoint, it advances the index, stops
						// moving, and starts a fresh attack with the shooting animation re-armed.
						if (Vector3.Distance (waypoints [waypointId].position, myTransform.position) < 2) {
								waypointId++;
								shotFirstTime = false;
								StartCoroutine("AttackPlayer");
												
								moveFlag = false;
								moveSpeed = 0;
						}
				}
		}
	
		IEnumerator ShotAnimChange ()
		{
				GetComponent<Animation>().Play ("ShootForward");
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
				// The aim point jitters inside a sphere of radius shootAccuracy around the target.
				Vector3 fwd = target.position + (Random.insideUnitSphere * shootAccuracy);
				Instantiate (bullet, shotPos.position, Quaternion.LookRotation (fwd - shotPos.position));
				RaycastHit hit;
				// Damage applies only when the ray hits something within shotRange and
				// GameManager.isAttackPos is set.
				if (Physics.Raycast (shotPos.position, (fwd - shotPos.position).normalized, out hit, shotRange) && GameManager.Instance.isAttackPos) {
						print ("Got hit: "+hit.collider.name);
						if (hit.collider.tag == "Player") { 
								Debug.Log ("Player Hitted !");
								GameManager.Instance.PlayerHealth = GameManager.Instance.PlayerHealth - 3;
								StartCoroutine(showBlood()); 
						}
				}
				// Keeping shotFlag set through this wait spaces shots shotDelay to shotDelay + 2
				// seconds apart.
				yield return new WaitForSeconds(Random.Range(shotDelay,shotDelay + 2));
				shotFlag = false;
		}

		IEnumerator AttackPlayer ()
		{
				shootcount = 0;
				// Loops once per physics step while the target exists. It ends when stopped by
				// name, by StopAllCoroutines, or when target becomes null.
				while (target != null) {
						//== rotate to target ==
						Vector3 lookPos = new Vector3(target.position.x,myTransform.position.y,target.position.z);
						// Eases toward the target. At rotInterpolation 10 and a 0.02 s delta, each
						// step covers 20% of the remaining angle.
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
												// The integer Random.Range(4,6) returns 4 or 5 and
												// is rerolled on every pass. A level 2+ enemy
												// therefore gives up on its fifth shot half the time
												// and always on its sixth. The shot below still goes
												// out on that pass.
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
		/// Command 4 looks around and command 5 shuts the enemy down. Any other value picks one of
		/// the three paths at random and starts moving from its first waypoint.
		/// </summary>
		public void doCommand (int command)
		{
				waypointId = 0;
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
						int idxx = Random.Range (0, 3);
						SetWaypoints (idxx);
						// A roll below 8 out of 0–9 gives an 80% chance to run. In the other 20%
						// the enemy walks, unless it is hurt.
						if (Random.Range (0, 10) < 8) {
								if (transform.GetComponent<Status> ().hp < 100) {
										GetComponent<Animation> ().CrossFade ("InjuryRun");
										moveSpeed = 2.0f;
								} else {
										GetComponent<Animation> ().CrossFade ("Run2");
										moveSpeed = 3.0f;
								}							
						}
						else if (transform.GetComponent<Status> ().hp < 100) {
								GetComponent<Animation> ().CrossFade ("InjuryRun");
								moveSpeed = 2.0f;
						} else {
								GetComponent<Animation> ().CrossFade ("Walking2");
								moveSpeed = 1.5f;
						}
						moveFlag = true;
				}
		}

		/// <summary>
		/// Maps 0, 1 and 2 to the three attack paths. Any other value leaves the current path
		/// unchanged.
		/// </summary>
		public void SetWaypoints (int pathNo)
		{
				switch (pathNo) {
				case 0:
						waypoints = attackwaypoints1;
						break;
				case 1:
						waypoints = attackwaypoints2;
						break;
				case 2:
						waypoints = attackwaypoints3;
						break;
				default:
						break;	
				}
		}
	
		public void DeadAction ()
		{	
				// The other coroutines stop before the death starts, so it is not stopped with them.
				StopAllCoroutines ();
				print ("dead anim: " + GetComponent<Animation> ().clip);
				StartCoroutine (DeathAction());
		}

		/// <summary>
		/// Disables the controller and every child collider so the body takes no more hits. It then
		/// picks a death clip from the state with over 60% blend weight. If none qualifies,
		/// animName keeps its earlier value.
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

				yield return new WaitForSeconds(0.5f);
		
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
				// Waits the standing death clip's length at its doubled speed, minus 0.3 s,
				// whichever death clip was chosen. For example, a 2 s clip gives 2 / 2 − 0.3 = 0.7
				// s.
				yield return new WaitForSeconds (GetComponent<Animation>().GetClip("SlowmotionDieStanding").length / GetComponent<Animation>()["SlowmotionDieStanding"].speed - 0.3f);
				print("after wait");
				GetComponent<Animation>().enabled = false;
				// Disabling the component stops Update, leaving the body in its last pose.
				this.enabled = false;
		}
	
		public void HittedAction ()
		{
				StartCoroutine (HittedAction1 ());
		}

		/// <summary>
		/// Plays a hit reaction matched to the dominant animation and zeroes speed. After the
		/// HittedShootPos clip length minus 0.1 s, an enemy that was running, or had nonzero speed,
		/// switches to the injured run at speed 2; any other enemy returns to its previous clip.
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
						// The integer Random.Range(1,3) yields 1 or 2, so each shooting hit
						// reaction is a coin flip between the two clips.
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

		//== Looking around randomly ==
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
		IEnumerator showBlood()
		{
				// Flashes the blood overlay for half a second and refreshes the health slider.
				blood.SetActive(true);
				slider.value = GameManager.Instance.PlayerHealth;
				print ("slider value: " + slider.value);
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
