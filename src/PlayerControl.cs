/*
 * Moves a third-person character with a virtual joystick and switches between free running and
 * aiming. The joystick's touch, move and lift events set stopMovement, a target heading and the
 * animation state. Update then moves the transform, and it either locks the yaw to the camera
 * pivot while aiming or eases toward the joystick heading otherwise. Aim toggles the mode and the
 * camera view, and Fire casts a ray from the camera pivot at objects tagged Zombie.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerControl : MonoBehaviour
{

/// <summary>
/// Each value is sent to the Animator as the State integer in declaration order, starting from Idle
/// at 0, so the order must match the animator's conditions.
/// </summary>
public enum AnimState
  {	
	Idle =0,
	Run,
	Walk,
	Aim,
	AimLeftWalk,
	AimRightWalk,
	AimBackWalk,
	AimForwardWalk,
	Fire,
	Reload,
	Hit,
	Die
}
	public float runSpeed = 5f;
	public float walkSpeed = 5f;
	public bool stopMovement = true;
	public const float ROTATE_SPEED = 15f;
	public CNAbstractController MovementJoystick;

	private CharacterController _characterController;
	private Transform _mainCameraTransform;
	private Transform _transformCache;
	private Transform _playerTransform;
	public Animator playerAnimator;
	public Transform cameraPivot;
	public CameraFollowExample cam;
	private AnimState currAnimt;
	/// <summary>
	/// Starts true, so the character begins in aiming mode, strafing with its yaw locked to the
	/// camera.
	/// </summary>
	private bool isAiming = true;
	/// <summary>
	/// Degrees added to the camera yaw when aiming starts: 45 from idle or aim, and 0 when
	/// switching out of a run.
	/// </summary>
	private float AimAngeloffset = 45f;
	private Quaternion TargetRotatin;

	void Start()
	{
		this._mainCameraTransform = Camera.main.GetComponent<Transform>();
		this._transformCache = this.GetComponent<Transform>();
		this._playerTransform = this.transform;
		
		// Subscribe to joystick events
		this.MovementJoystick.ControllerMovedEvent += OnJoyStickMoved;
		this.MovementJoystick.FingerLiftedEvent += OnJoyStickFingerLift;
		this.MovementJoystick.FingerTouchedEvent += OnJoyStickFingerDown;	
		TargetRotatin = transform.rotation;
	}
	void OnJoyStickMoved(Vector3 movement, CNAbstractController arg2)
	{
		if(!isAiming){
		// Turns the stick's x and y into a direction on the XZ plane, then adds the pivot's yaw.
		// For example, stick (1,0) gives a yaw of 90, and with the pivot at 90 the heading becomes
		// 180.
		TargetRotatin = Quaternion.LookRotation(new Vector3(movement.x,0,movement.y) - new Vector3(0,0,0));
		TargetRotatin.eulerAngles += new Vector3(0,cameraPivot.eulerAngles.y,0);
	
			
	}
		
			// Any upward drift of the animated child above 0.01 is pulled back to local y 0
			// whenever the stick moves.
			if(playerAnimator.gameObject.transform.localPosition.y > 0.01)
			{
				playerAnimator.gameObject.transform.localPosition = new Vector3(playerAnimator.gameObject.transform.localPosition.x,0,playerAnimator.gameObject.transform.localPosition.z);
			}
			
		
			
	}
	void OnJoyStickFingerLift(CNAbstractController arg2)
	{
		stopMovement = true;
		if(!isAiming){
			AimAngeloffset = 0;
			setPlayAnimState(AnimState.Idle);
		}
		else{
			setPlayAnimState(AnimState.Aim);
			AimAngeloffset = 45f;
		}
		// On lift and on touch, the animated child's local position and rotation are reset to zero
		// between turning the Animator off and on again.
		playerAnimator.enabled = false;
		playerAnimator.gameObject.transform.localPosition = new Vector3(0,0,0);
		playerAnimator.gameObject.transform.localEulerAngles = new Vector3(0,0,0);
		playerAnimator.enabled = true;

	}
	void OnJoyStickFingerDown(CNAbstractController arg2)
	{
		
		stopMovement = false;
		if(!isAiming)
		{
			AimAngeloffset = 45f;
			setPlayAnimState(AnimState.Run);
			
		}else{
		
		}
		playerAnimator.enabled = false;
		playerAnimator.gameObject.transform.localPosition = new Vector3(0,0,0);
		playerAnimator.gameObject.transform.localEulerAngles = new Vector3(0,0,0);
		playerAnimator.enabled = true;

	}

	void Update()
	{
		
		if(!stopMovement)
		{
			if(!isAiming)
			{
				transform.Translate(transform.forward*Time.deltaTime*runSpeed ,Space.World);
			}else{
			
				// The larger axis wins: a stronger horizontal input strafes, otherwise the
				// character walks forward or back, and a tie goes to vertical. For example, H 0.6
				// and V -0.4 strafe right.
				if(Mathf.Abs(MovementJoystick.GetAxis("Horizontal")) + Mathf.Abs(MovementJoystick.GetAxis("Vertical")) > 0 )
				{
					if(Mathf.Abs(MovementJoystick.GetAxis("Horizontal")) > Mathf.Abs(MovementJoystick.GetAxis("Vertical")))
					{
						if(MovementJoystick.GetAxis("Horizontal") > 0)
						{
							setPlayAnimState(AnimState.AimRightWalk);
							transform.Translate(transform.right*walkSpeed*Time.deltaTime,Space.World);
						}else{	
							setPlayAnimState(AnimState.AimLeftWalk);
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
		// While aiming, the yaw follows the pivot exactly. Otherwise each frame closes 5% of the
		// remaining turn toward TargetRotatin, so the turn speed depends on the frame rate.
		transform.localEulerAngles= new Vector3(0, cameraPivot.eulerAngles.y, 0);
		}else{
			transform.rotation = Quaternion.Slerp(transform.rotation,TargetRotatin,0.05f);
		}
		
	}

	public void Aim()
	{
		if(!isAiming)
		{
			isAiming = true;
			// Entering aim copies the pivot's pitch and roll as well and adds the offset to its
			// yaw. On the next frame, Update keeps only the yaw.
			transform.localEulerAngles= new Vector3(cameraPivot.eulerAngles.x, cameraPivot.eulerAngles.y + AimAngeloffset, cameraPivot.eulerAngles.z);
			if(currAnimt == AnimState.Run)
			{
				
			AimAngeloffset = 0;	
			setPlayAnimState(AnimState.Walk);
			
			}
			else if(currAnimt == AnimState.Idle)
			{
			
			 	AimAngeloffset = 45f;		
				setPlayAnimState(AnimState.Aim);
			}
			cam.AimView();
		}
		else{
			// Leaving aim turns the body back to the camera yaw over one second with iTween.
			iTween.RotateTo(gameObject, new Vector3(0,cameraPivot.eulerAngles.y,0),1);
			if(currAnimt == AnimState.Aim || currAnimt == AnimState.Idle)
			{
				
				setPlayAnimState(AnimState.Idle);
				isAiming = false;	
				
			}else if(currAnimt == AnimState.Walk || currAnimt == AnimState.AimLeftWalk || currAnimt == AnimState.AimRightWalk)
				{
				// From a walking state, the run animation starts at once but isAiming only clears
				// after enableAiming's 0.5 s. From Aim or Idle it clears immediately, and any
				// other state leaves it set.
				setPlayAnimState(AnimState.Run);
				StartCoroutine(enableAiming(false));
					
				}
			cam.defaultView();
		}
	}
	IEnumerator enableAiming(bool state)
	{
		yield return new WaitForSeconds(0.5f);
		isAiming = state;
	}
	void setPlayAnimState(AnimState state)
	{
		
		currAnimt = state;
		// currAnimt mirrors the last value sent to the Animator, and Aim reads it to choose its
		// transitions.
		playerAnimator.SetInteger("State", (int)state);
	}
	public void Fire()
	{
		 if(isAiming)
		 {
			playerAnimator.SetTrigger("Fire");
		
		RaycastHit hitt;
		Debug.DrawRay(cameraPivot.position,cameraPivot.forward*500,Color.red,10);
		// The ray reaches 500 units, and only the first collider it hits is checked for the Zombie
		// tag.
		if(Physics.Raycast(cameraPivot.position,cameraPivot.forward,out hitt,500))
		{
			if(hitt.collider.gameObject.tag == "Zombie")
			{
				hitt.collider.gameObject.GetComponent<Zombie>().OnHit();
			}
		}
		 }
	}
}
