/*
 * Moves the player character across a 3x3 grid of lanes from swipe input, where horizontalPos and
 * verticalPos each range from -1 to 1 and are what obstacles test against. Swipe handlers
 * registered in ActivateDemon feed ApplyHorizontalChange and ApplyVerticalChange, which play
 * animations and, for vertical swipes, start a jump whose arc FixedUpdate integrates until a timer
 * returns the body to height zero. allowControl gates input: a jump clears it, and Reset restores
 * it one frame later through EnableControlAfter.
 */
using UnityEngine;
using System.Collections;

//Deals with the character's movements and animations
public class DemonControl : MonoBehaviour {
	public enum Direction { None, Up, Down, Left, Right };
	public enum Currently { BeginningOfJump, Returning };
	public delegate void SimpleEvent();
	/// <summary>
	/// Static, so every instance shares it; while it is true, a missed obstacle does not raise
	/// Crashed.
	/// </summary>
	public static bool UsingPowerUp;

	public SwipeDetection SD;
	public DodgeHintHud DHH;
	public ObsticalDetector TT; //TutorialTrigger

	public bool overridedTutorial = false;
	public bool ResetPositionAfterPassingObject;
	public Vector2 MovementScale = new Vector2(1f, 1f);
	public Vector2 CenterOffset = new Vector2(0f, 0f);
	public float VerticalPositionTimeOut = 2;
	/// <summary>
	/// Static: once AllowControl sets it, later instances start with control in Start, and
	/// DisableControl clears it.
	/// </summary>
	public static bool hasDisplayedTutorial = false;
	public bool allowControl = false;
	public int horizontalPos = 0;
	public int verticalPos = 0;
	private Vector3 velocity = Vector3.zero;
	private float gravity = 0.2f;
	public float jumpSpeed = 5.5f;
	private bool isGrounded = true;
	private float TargetTuck;
	[SerializeField]private float positionSpeed = 3.0f;
	private float rotationSpeed = 4.0f;
	private float originalJumpSpeed;
	public float jumpPower = 0.5f;
	private float waitTime = 0.008F;
	[SerializeField]public Animator anim;
	private float TargetYPos;
	public Transform Demon;
	private Direction dir;
	public float estimatedArrivalTime;
	public float timer = 0;
	bool countDown = false;
	float centerCheck;

	public event SimpleEvent Crashed;
	public event SimpleEvent Avoided;

	void Start () {
		GameDifficulty.inst.TutorialTriggeredEvent += AllowControl;

		if(hasDisplayedTutorial)
		{
			allowControl = true;
		}

		originalJumpSpeed = jumpSpeed;
	}

	void FixedUpdate () {
		if(!PauseManager.Instance.isPaused)
		{
			if (isGrounded)
			{
				velocity.y = 0;
			}
			else
			{
				DoJumpingLogic();
			}

			Vector3 targetPos = GetTargetLocation();
			// Vertical motion lives on this object's transform, scaled by jumpSpeed, while the
			// Demon child below only follows x and z and keeps its own y.
			transform.localPosition += velocity * Time.deltaTime * jumpSpeed;
			Demon.localPosition = Vector3.Lerp(Demon.localPosition, new Vector3(targetPos.x, Demon.localPosition.y, targetPos.z), Time.deltaTime * positionSpeed);
			// Tilt is 45 degrees per unit that the Demon sits off its target, so it leans during a
			// lane change and levels out on arrival.
			Demon.transform.localRotation = Quaternion.Lerp(Demon.transform.localRotation, Quaternion.Euler((Demon.localPosition.y - GetTargetLocation().y) * 45.0f, 0, (Demon.localPosition.x - GetTargetLocation().x) * 45), Time.deltaTime * rotationSpeed);
		}
	}

	void Jump(float _jumpPower, Direction direction) {
		if(allowControl) {
			Debug.Log("JUMP::: " + direction.ToString());
			velocity.y = _jumpPower;
			isGrounded = false;
			dir = direction;
		}
	}

	void DoJumpingLogic() {
		centerCheck = Vector3.Distance(new Vector3(0, Demon.localPosition.y, 0), new Vector3(0, CenterOffset.y * MovementScale.y, 0));
		// Gravity of 0.2 per fixed step pulls velocity back toward zero in either direction; for
		// example, jumpPower 0.5 goes to 0.3, then 0.1, then -0.1 on the third step, which starts
		// the countdown.
		if (dir == Direction.Up) {
			velocity.y -= gravity;
		} else if(dir == Direction.Down) {
			velocity.y += gravity;
		}

		//Check for return to neutral vertical position

		if (((dir == Direction.Up && velocity.y < 0) && !countDown)
		    || ((dir == Direction.Down && velocity.y > 0) && !countDown)) {
			Debug.Log("Estimating time of arrival");
			countDown = true;
			EstimatedTimeOfArrival();
		}

		// The timer runs in the same jumpSpeed-scaled time as the motion; when it reaches the
		// estimate, height is snapped to exactly 0.
		if (countDown) {
			timer += Time.deltaTime * jumpSpeed;
			if (timer >= estimatedArrivalTime) {
				transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);

				Reset ();
			}
		}
	}

	void Reset() {
		velocity.y = 0;
		isGrounded = true;
		dir = Direction.None;
		verticalPos = 0;
		countDown = false;
		estimatedArrivalTime = 0;
		timer = 0;

		if (!overridedTutorial) {
			StartCoroutine(EnableControlAfter(0));
		}
	}

	public void EstimatedTimeOfArrival() {
		Vector3 currentPosition = transform.localPosition;
		Vector3 returnPosition = transform.localPosition;
		returnPosition.y = 0;

		float distance = Vector3.Distance(currentPosition, returnPosition);
		// Only the current height counts: height 0.3 with jumpPower 0.5 gives 1.2, which the timer
		// reaches in about 11 steps at jumpSpeed 5.5 and a 0.02 s step.
		estimatedArrivalTime = (Mathf.Abs(distance) / jumpPower) * 2;
	}

	public void AllowControl() {
		// Mid-jump (dir not None), control is not granted here and Reset restores it after
		// landing, but the tutorial flag is set in either case.
		if(dir == Direction.None) {
			allowControl = true;
		}

		hasDisplayedTutorial = true;
	}

	public void DisableControl() {
		Debug.Log("Disable Control");
		allowControl = false;
		hasDisplayedTutorial = false;
	}

	public void ResetPosition() {
		Debug.Log("Reset Pos");
		horizontalPos = 0;
		verticalPos = 0;
	}

	public void ActivateDemon() {
		SD.SwipeLeft += ApplySwipeLeft;
		SD.SwipeRight += ApplySwipeRight;
		SD.SwipeUp += ApplySwipeUp;
		SD.SwipeDown += ApplySwipeDown;

		TT.StartTrigger();
		
		SD.enabled = true;
	}

	public void DeactivateDemon() {
		
		SD.SwipeLeft -= ApplySwipeLeft;
		SD.SwipeRight -= ApplySwipeRight;
		SD.SwipeUp -= ApplySwipeUp;
		SD.SwipeDown -= ApplySwipeDown;
		
		SD.enabled = false;
	}

	#region REACTION & EVENTS

	public void AvoidObject(DodgeObject DO) {
		TargetTuck = 1;
		TT.RemoveObstical(DO);

		// A true grid cell at the current lane counts as passing the obstacle. The avoid sound
		// plays only when Avoided has subscribers, a crash is skipped during a power-up, and after
		// a crash the lanes return to the centre.
		if (DO.CheckCollision(new Vector2(horizontalPos, verticalPos))) {
			if(Avoided != null) {
				Avoided();
				GlobalSounds.inst.PlaySound("Avoid", 0.2f);
			}
		}
		else if(!UsingPowerUp && Crashed != null) {	
			Crashed();
			ResetPosition ();
			GlobalSounds.inst.PlaySound("Crash", 0.2f);
		}
	}

	public void AvoidObjectExit(DodgeObject DO){
		TargetTuck = 0;

		if (ResetPositionAfterPassingObject) {
			ResetPosition ();
		}
	}

	void ApplySwipeLeft() {
		ApplyHorizontalChange(-1);
	}

	void ApplySwipeRight(){
		ApplyHorizontalChange(1);
	}

	void ApplySwipeUp(){
		Jump(jumpPower, Direction.Up);
		ApplyVerticalChange(1);
	}
	
	public void ApplySwipeDown(){
		Debug.Log("Swipe Down");
		Debug.Log("Jump Power " + jumpPower);

		Jump(-jumpPower, Direction.Down);
		ApplyVerticalChange(-1);
	}

	void ApplyHorizontalChange(int horizInput) {
		if(allowControl) {
			// Effects fire only when the swipe changes the lane; for example, at horizontalPos 1 a
			// right swipe adds 1, clamps back to 1 and plays no animation.
			if(horizInput != horizontalPos) {
				if(horizInput == 1) { 
					ApplyEffects(Direction.Right);
				}
				else if(horizInput == -1) { 
					ApplyEffects(Direction.Left);
				}

				if(overridedTutorial == false) {
					StartCoroutine(EnableControlAfter(waitTime));
				} 
			}
		
			horizontalPos += horizInput;
			horizontalPos = Mathf.Clamp(horizontalPos, -1, 1);
		}
	}

	void ApplyVerticalChange(int vertInput) {
		if(allowControl) {
			if(vertInput != verticalPos) {
				if(vertInput == 1) { ApplyEffects(Direction.Up); }
				else if(vertInput == -1) { ApplyEffects(Direction.Down); }
			}
		
			verticalPos += vertInput;
			verticalPos = Mathf.Clamp(verticalPos, -1, 1);

			allowControl = false;
		}
		else 
		if(overridedTutorial == false) 
		{
			// A swipe opposite to the current jump cancels it: velocity turns toward the ground,
			// motion slows to jumpSpeed 1.6, and the return countdown starts at once.
			if(dir == Direction.Up && vertInput == -1) {
				if(velocity.y > 0)
					velocity.y = -1;

				jumpSpeed = 1.6f;
				anim.SetTrigger("Reset");
				countDown = true;
				EstimatedTimeOfArrival();
				
				GlobalSounds.inst.PlaySound("Swipe", 0.2f);
			}
			if(dir == Direction.Down && vertInput == 1) {
				if(velocity.y < 0)
					velocity.y = 1;

				jumpSpeed = 1.6f;
				anim.SetTrigger("Reset");
				countDown = true;
				EstimatedTimeOfArrival();
				
				GlobalSounds.inst.PlaySound("Swipe", 0.2f);
			}
		}
	}

	void ApplyEffects(Direction direction) {
		GlobalSounds.inst.PlaySound("Swipe", 0.2f);
		
		switch(direction) {
		case Direction.Up:
			anim.SetTrigger("Fly Over");
			break;
		case Direction.Down:
			anim.SetTrigger("Fly Under");
			break;
		case Direction.Left:
			anim.SetTrigger("Fly Left");
			break;
		case Direction.Right:
			anim.SetTrigger("Fly Right");
			break;
		}
	}

	#endregion

	#region HELPERS

	Vector3 GetTargetLocation() {
		// Lanes are half a unit apart, so horizontalPos -1 with no offset targets x -0.5; the
		// vertical lane plays no part in the target.
		return new Vector3((horizontalPos+CenterOffset.x) * 0.5f, CenterOffset.y*MovementScale.y,0);
	}

	public Vector2 Vec2Position(){
		return new Vector2(horizontalPos, verticalPos);
	}

	#endregion

	#region TUTORIAL FUNCTIONS

	/// <summary>
	/// Forces a tutorial move by granting control, applying the move, then removing both control
	/// and the tutorial flag, all within its first step. Left and Right change horizontalPos
	/// directly, without ApplyHorizontalChange's clamp.
	/// </summary>
	public IEnumerator OverrideController(Direction direction){
		AllowControl();
		Debug.Log("Allow Control");

		switch(direction)
		{
		case Direction.Up:
			ApplySwipeUp();
			ApplyEffects(Direction.Up);
			break;
		case Direction.Down:
			ApplySwipeDown();
			ApplyEffects(Direction.Down);
			break;
		case Direction.Left:
			horizontalPos -= 1;
			ApplyEffects(Direction.Left);
			break;
		case Direction.Right:
			horizontalPos += 1;
			ApplyEffects(Direction.Right);
			break;
		}

		DisableControl();

		yield break;
	}

	IEnumerator EnableControlAfter(float waitTime) {
		allowControl = false;
		// Control stays off until the end of the current frame, and re-enabling it also restores
		// jumpSpeed after a jump cancel lowered it to 1.6.
		yield return new WaitForEndOfFrame();
		allowControl = true;
		jumpSpeed = originalJumpSpeed;
	}

	#endregion
}
