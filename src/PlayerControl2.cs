/*
 * Drives the player in a stealth melee mode. The joystick and Update move the character, aiming
 * switches it to strafing, and Fire performs a takedown on the nearest enemy-tagged object within
 * 2 units. Start counts games in Constants to decide whether the mode images show, resizes every
 * joystick's touch zone and subscribes to the movement joystick. Each frame Update also finds the
 * nearest enemy and shows fireEffect within 1.3 units. During a takedown the joysticks are hidden
 * and shown again by delayed Invoke calls while LeanTween moves and turns the player onto the
 * enemy's strangling_position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

	/// <summary>
	/// Controls movement on the ground by intercepting user input
	/// from Virtual Analog and Direction Pad controls
	/// </summary>
	public class PlayerControl2 : MonoBehaviour
	{
	/// <summary>
	/// Each value goes to the Animator's State integer in declaration order, from Idle at 0 to
	/// ActualRun at 12, and getPlayAnimState casts that integer back.
	/// </summary>
	public enum AnimState
	{	
		Idle =0,
		Run,
		Walk,
		Aim,
		AimLeftWalt,
		AimRightWalk,
		AimBackWalk,
		AimForwardWalk,
		Fire,
		Reload,
		Hit,
		Die,
		ActualRun
	}
		/// <summary>
		/// Static, so all instances share it, and Start clears it on each load.
		/// </summary>
		public static bool BlockControls = false;
		public float walkSpeed = 5f;
		private int walkSpeedOrignal = 5;
		public float runSpeed = 2f;
		public bool stopMovement = true;
		public const float ROTATE_SPEED = 15f;
		public CNAbstractController MovementJoystick;

		private CharacterController _characterController;
		private Transform _mainCameraTransform;
		private Transform _transformCache;
		private Transform _playerTransform;
		public bool disableMovement;
		public Animator playerAnimator;
		public Transform cameraPivot;
		public bool isAiming;
		public CameraFollowExample cam;
		private AnimState currAnimt;

		public MouseLook controller;

		private Quaternion TargetRotatin;

		public Camera camMain;
		public GameObject MuzzleFlash;
		private Vector3 MuzzleScale;
		public LayerMask layerMask;

		/// <summary>
		/// Scratch value for getClosetTarget's search. It is reset to 1000 before each scan, so an
		/// enemy is only recorded when it is closer than 1000 units.
		/// </summary>
		float prevDistance = 1000f;
		public Collider SwordCollider;
	    public GameObject fireEffect;
	public GameIntro introScript;
		int temp;
	    public tk2dSprite[] modeImage;
	public Transform backPosition;
	public GameObject nife;
	    void OnTriggerEnter(Collider collision)
	    {
	    	// Damage applies only when the trigger is tagged ZombiesArm and its parent
	    	// EnemySoldierScript still has health above 0.
	    	if(collision.gameObject.tag == "ZombiesArm" && collision.gameObject.GetComponentInParent<EnemySoldierScript>().health > 0)
	    		this.gameObject.GetComponent<PlayerScript>().setDamage(collision.gameObject.GetComponentInParent<EnemySoldierScript>().fireDamage, false);
	    }
	    
	    /// <summary>
	    /// Raised on joystick movement, but only while Constants.CurrentLevel is 1. Being static,
	    /// the event keeps its subscribers independent of this object.
	    /// </summary>
	    public static event Action onJoyStickMoved;
	    
	    public static event Action onAimPressed;
	    
	    private void updateModeCalc()
	{
		// Every third call shows the mode images and resets the count: counts 1 and 2 hide them,
		// and 3 shows them and goes back to 0.
		Constants.GAME_COUNT++;
		 if(Constants.GAME_COUNT >= 3)
		{
		
			enableMode(true);
			Constants.GAME_COUNT = 0;
			return ;
			
		}else{
			enableMode(false);
		}
	}
	private void enableMode(bool enable)
	{
		if(modeImage != null)
				for(int i =0;i<modeImage.Length;i++)
				{
					modeImage[i].gameObject.SetActive(enable);
				}
	}
	    CNJoystick[] Joysticks;
	    int DistanceId;
	    float distnace;
	    
	    void Start()
	    {
		updateModeCalc();
		// Cached so that a takedown can hide and show the same joysticks later. FindObjectsOfType
		// returns only active objects.
		Joysticks = GameObject.FindObjectsOfType<CNJoystick>();
		Constants.total_kill = 0;
		AdManager.LoadMopubAd();
		foreach(var item in Joysticks)
		{
			// Each joystick's touch zone is set to 10 by 5 between Disable and Enable.
			item.Disable();
			item.TouchZoneSize = new Vector2(10f,5f);
			
			item.Enable();
		}
		
		BlockControls = false;
	    	this._mainCameraTransform = Camera.main.GetComponent<Transform>();
			this._transformCache = this.GetComponent<Transform>();
			this._playerTransform = this.transform;
			// Subscribe to joystick events
			this.MovementJoystick.ControllerMovedEvent += OnJoyStickMoved;
			this.MovementJoystick.FingerLiftedEvent += OnJoyStickFingerLift;
			this.MovementJoystick.FingerTouchedEvent += OnJoyStickFingerDown;	
			TargetRotatin = transform.rotation;
			if(MuzzleFlash != null)
				MuzzleScale = MuzzleFlash.transform.localScale;
			GetComponent<Rigidbody>().isKinematic = false;
			SwordCollider.enabled = false;
	    }
	    void OnJoyStickMoved(Vector3 movement, CNAbstractController arg2)
	    {	
			if(!isAiming){
			TargetRotatin = Quaternion.LookRotation(new Vector3(movement.x,0,movement.y) - new Vector3(0,0,0));
			TargetRotatin.eulerAngles += new Vector3(0,cameraPivot.eulerAngles.y,0);
		
				
		}
			
			if(Constants.CurrentLevel == 1 && onJoyStickMoved != null)
				onJoyStickMoved ();
	    }
	
	    void OnJoyStickFingerLift(CNAbstractController arg2)
	    {
	    	stopMovement = true;
	
			if(!isAiming){
				setPlayAnimState(AnimState.Idle);
			}
			else{
				setPlayAnimState(AnimState.Aim);
			}
	    }
	    void OnJoyStickFingerDown(CNAbstractController arg2)
	    {
	    	
	    	stopMovement = false;
			if(!isAiming)
			{
				// When not aiming, RunSneakSwitcher chooses the animation. While aiming, touching
				// the stick starts Walk.
				RunSneakSwitcher.GetInstance().PlayRespectiveAnim();
			}else{
				setPlayAnimState(AnimState.Walk);
			}
	    }
	
	   
	
	    void Update()
	    {
			
			if(!disableMovement && !stopMovement && !controller.isMovementDisabled)
			{
				if(!isAiming)
				{
					
					// Uses runSpeed while RunSneakSwitcher reports enemies and walkSpeed
					// otherwise. With the field defaults of 2 and 5, the player moves slower while
					// enemies are present.
					if(RunSneakSwitcher.GetInstance().EnemyCount > 0)
					{
						transform.Translate(transform.forward*Time.deltaTime* runSpeed ,Space.World);
					}
					else
					{
						transform.Translate(transform.forward*Time.deltaTime* walkSpeed ,Space.World);
					}
				
				// Closes a fifth of the remaining turn each frame, and only while moving without
				// aiming.
				transform.rotation = Quaternion.Slerp(transform.rotation,TargetRotatin,0.2f);
				}else{
					// The dominant axis chooses a strafe or a forward or back walk, and ties go to
					// vertical. For example, H -0.7 and V 0.3 strafe left at walkSpeed.
					if(Mathf.Abs(MovementJoystick.GetAxis("Horizontal")) + Mathf.Abs(MovementJoystick.GetAxis("Vertical")) > 0 )
					{
						if(Mathf.Abs(MovementJoystick.GetAxis("Horizontal")) > Mathf.Abs(MovementJoystick.GetAxis("Vertical")))
						{
							if(MovementJoystick.GetAxis("Horizontal") > 0)
							{
								setPlayAnimState(AnimState.AimRightWalk);
								transform.Translate(transform.right*walkSpeed*Time.deltaTime,Space.World);
							}else{	
								setPlayAnimState(AnimState.AimLeftWalt);
								transform.Translate(transform.right*-walkSpeed*Time.deltaTime,Space.World);
							}
						}else{
							if(MovementJoystick.GetAxis("Vertical") > 0)
							{
								transform.Translate(transform.forward*walkSpeed*Time.deltaTime,Space.World);
							}else{	
								transform.Translate(transform.forward*-walkSpeed*Time.deltaTime,Space.World);
							}
							setPlayAnimState(AnimState.Walk);
						}
				
					}
				}
	
			}
			if(isAiming)
			{
				transform.localEulerAngles= new Vector3(cameraPivot.eulerAngles.x, cameraPivot.eulerAngles.y , cameraPivot.eulerAngles.z);
			}

		// When Constants reports units, fireEffect turns on within 1.3 units of the nearest enemy
		// and the intro advances to screen 3. Otherwise fireEffect turns off.
		if(Constants.UNITS_IN_SCENE != 0)
		{
			GameObject target = getClosetTarget();
			if(target != null && Vector3.Distance(getClosetTarget().transform.position,transform.position) < 1.3f)
			{
				if(!fireEffect.activeSelf)
				{
					fireEffect.SetActive(true);
				}
				if(introScript != null)
				introScript.setScreen3();

			}else{
				if(fireEffect.activeSelf)	
					fireEffect.SetActive(false);
			}
		}
			
	    }
	
	    public void Aim()
	    {
		if(!isAiming)
		{
			isAiming = true;
			transform.localEulerAngles= new Vector3(cameraPivot.eulerAngles.x, cameraPivot.eulerAngles.y , cameraPivot.eulerAngles.z);
			if(currAnimt == AnimState.Run)
			{
				
			setPlayAnimState(AnimState.Walk);
			
			}
			else if(currAnimt == AnimState.Idle)
			{
			
				setPlayAnimState(AnimState.Aim);
			}
		}
		else
		{
			if(currAnimt == AnimState.Aim)
			{
				
				setPlayAnimState(AnimState.Idle);
				// Leaving aim from Aim clears isAiming at once. From a walking state, the run or
				// sneak animation starts and isAiming clears after 0.5 s, and any other state
				// keeps aiming on.
				isAiming = false;	
				
			}
			else if(currAnimt == AnimState.Walk || currAnimt == AnimState.AimLeftWalt || currAnimt == AnimState.AimRightWalk){
				RunSneakSwitcher.GetInstance().PlayRespectiveAnim();
				StartCoroutine(enableAiming(false));
					
				}
		}	
		// Fires on every call, whichever branch ran.
		if(onAimPressed != null)
			onAimPressed();
	}
	public void ToggleZoom()
	{
		// Zoom is a global flag kept separate from aiming, and it only switches the camera view.
		Constants.isZoom = !Constants.isZoom;
		if(Constants.isZoom)
			cam.AimView();
		else
			cam.defaultView();
	}
	IEnumerator enableAiming(bool state)
	{
		yield return new WaitForSeconds(0.5f);
		isAiming = state;
	}
	public void setPlayAnimState(AnimState state)
	{
		
		currAnimt = state;
		playerAnimator.SetInteger("State", (int)state);
	}
	public AnimState getPlayAnimState()
	{
		// Reads the Animator's State integer rather than currAnimt, so it returns whatever last
		// set that parameter.
		return ((AnimState)playerAnimator.GetInteger("State"));
		
	}
	void EnableMove()
	{
		disableMovement = false;
	}
	public void Fire()
	{
	 float r = 0.2f;
	float moveTime = .2f;
		{
			GameObject closeTarget = getClosetTarget();

				// The takedown only starts when the nearest enemy is closer than 2 units, and
				// otherwise Fire does nothing.
				if(closeTarget != null && Vector3.Distance(closeTarget.transform.position,transform.position) < 2)
				{
					Constants.IsAttackPressed = true;
					// The joysticks hide and movement stops. enableJoySticks runs again after 2 s
					// for attack 1 or 3 s for attack 0, but stopMovement stays true until the
					// stick is touched again.
					disableJoySticks();
					stopMovement = true;
					if (nife != null)
nife.collider.enabled = true;
					playerAnimator.SetTrigger("Fire");
			// With more than one enemy, a coin flip picks attack 1, which steps back to
			// backPosition, or attack 0, which turns to the strangling rotation. A lone enemy
			// always gets attack 1 and hides the first mode image after 0.3 s.
			int count = GameObject.FindGameObjectsWithTag("enemy").Length;
					if(count > 1)
					{
						Constants.ATTACK_2 = UnityEngine.Random.Range(0,2)  == 0?true:false;
						if(Constants.ATTACK_2 == true)
						{
							setStranglingPosAccordingToAnim(closeTarget);
							playerAnimator.SetInteger("Attack", 1);
							Invoke("enableJoySticks",2);
							
							StartCoroutine(movePlayerBackAfterAttack (closeTarget));
							
						}else{
							playerAnimator.SetInteger("Attack", 0);
							Invoke("enableJoySticks",3);
							LeanTween.rotate(gameObject,new Vector3(closeTarget.GetComponent<EnemySoldierScript>().strangling_position.transform.eulerAngles.x,closeTarget.GetComponent<EnemySoldierScript>().strangling_position.transform.eulerAngles.y,closeTarget.GetComponent<EnemySoldierScript>().strangling_position.transform.eulerAngles.z),1f);
						}
					}else{
						setStranglingPosAccordingToAnim(closeTarget);
						Constants.ATTACK_2 = true;
						playerAnimator.SetInteger("Attack",1);
						Invoke("enableJoySticks",2);
						Invoke("hideModeImage",0.3f);
						StartCoroutine(movePlayerBackAfterAttack (closeTarget));
					}

					// For either attack the player slides onto strangling_position over 1 s. For
					// attack 1, that point was first set to local (0, 0, -0.15) in its parent's
					// space.
					LeanTween.move(this.gameObject,new Vector3(closeTarget.GetComponent<EnemySoldierScript>().strangling_position.transform.position.x,closeTarget.GetComponent<EnemySoldierScript>().strangling_position.transform.position.y, closeTarget.GetComponent<EnemySoldierScript>().strangling_position.transform.position.z),1f);
					closeTarget.GetComponent<EnemySoldierScript>().OnStrangling();
					
					if(Constants.UNITS_IN_SCENE != 0)
					{
						prevDistance = 1000f;
						Vector3 target = closeTarget.transform.position;
						
						// Keeps the player's own y in the look point, so it turns only around the
						// vertical axis.
						transform.LookAt(new Vector3(target.x,transform.position.y, target.z));
					
					}
					
				}
		}
	}
	IEnumerator movePlayerBackAfterAttack(GameObject gotCloserTarget)
	{
		// After 0.7 s, the player is tweened to backPosition over 1 s if one is assigned.
		yield return new WaitForSeconds(.7f);
		if(backPosition != null)
		{
			LeanTween.move(gameObject, backPosition.position,1f);
			
		}
	}
	void setStranglingPosAccordingToAnim(GameObject gotCloserTarget)
	{
		EnemySoldierScript enemySolder = gotCloserTarget.GetComponent<EnemySoldierScript>();
		if(enemySolder !=null)
		{
			enemySolder.strangling_position.transform.localPosition = new Vector3(0f,0f,-0.15f);
		}
		
	}
	void hideModeImage()
	{
		if(modeImage != null && modeImage[0] !=null)
		modeImage[0].gameObject.SetActive(false);
	}
	void playAttackAnimation()
	{
		// anim runs from 0 to 99. With more than one enemy left, 70% of rolls set Attack 7 and 30%
		// set Attack 8. Otherwise rolls below 50 set Attack 7 and the rest leave it unchanged.
		int anim = UnityEngine.Random.Range(0,100);
		if(LMC.g_enemyUnitsRemaining > 1)
		{
			
			playerAnimator.SetInteger("Attack", anim<70?7:8);
		
		}else if(anim < 50)
		{
			playerAnimator.SetInteger("Attack", 7);
		}

	}
	public GameObject getClosetTarget()
	{
	
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag("enemy");
		if(gos.Length == 0)
			return null;
		// A linear scan keeps the index of the closest enemy. If no enemy is under 1000 units, the
		// index from an earlier call remains, and the modulo keeps it within the current array.
		prevDistance = 1000f;
		for(int i =0;i< gos.Length;i++)
		{
			distnace = Vector3.Distance(transform.position, gos[i].transform.position);
			if(distnace < prevDistance)
			{
				prevDistance = distnace;
				DistanceId = i;
				UnityEngine.Debug.Log("ID" + DistanceId);
			}
			
		}
		
		return gos[DistanceId%gos.Length];
	}
	public void AttackOver()
	{
		SwordCollider.enabled = false;
	}

	void animateMuzzle()
	{
		// Restores the stored scale, then shrinks the flash to zero over 0.05 s, after which
		// onMuzzleComplete hides it.
		MuzzleFlash.SetActive(true);
		MuzzleFlash.transform.localScale = MuzzleScale;
		LeanTween.scale(MuzzleFlash, Vector3.zero, .05f).setOnComplete(onMuzzleComplete);
	}
	
	void onMuzzleComplete()
	{
		MuzzleFlash.SetActive(false);
	}
	public void DeFire()
	{
		controller.onUp();
		
	}
	void enableJoySticks()
	{
		// Shows every joystick cached in Start, and runs by Invoke after a takedown.
		foreach(CNJoystick hit in Joysticks)
		{
			hit.gameObject.SetActive(true);
		}
	}
	void disableJoySticks()
	{
		foreach(CNJoystick hit in Joysticks)
		{
			hit.gameObject.SetActive(false);
		}
	}
}
