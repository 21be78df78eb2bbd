/*
 * Moves the cart along the track at Speed each physics step, taking position and rotation from
 * TrackManagement. Each step's distance, scaled by distanceMultiplier, is reported through
 * DemonMoved. Speed is the starting value plus the difficulty increase, or a temporary boost
 * override. Difficulty changes update the animators' Speed parameter, while boosts toggle
 * IsBoosting. The component stays disabled until StartCart.
 */
using UnityEngine;

public class PlayerCart : MonoBehaviour {

    public delegate void DistTraveled(float f);
    public event DistTraveled DemonMoved;
   
    public static PlayerCart inst;

    public float                Speed = 5f;
    public float                distanceMultiplier = 1f;
    [HideInInspector]
    public float                OriginalSpeed;
    /// <summary>
    /// This is the inspector Speed at Awake; difficulty increases are added to it, not to the
    /// current speed.
    /// </summary>
    private float               MinSpeed;
    public TrackManagement      trackManagement;
    public DemonControl         DM;
    public GameStatistics       GS;
    public GameDifficulty       GD;
    public Animator[]			DemonAnimator;

    void    Awake()
    {
        inst = this;
        MinSpeed = Speed;
        enabled = false;
        GD.SpeedChanged += UpdateSpeed;
        OriginalSpeed = Speed;
        foreach(Animator animator in DemonAnimator)
        {
            animator.SetFloat("Speed", Speed);
        }
    }
	
	public void OverrideAndSetBoostSpeed(float newTemporarySpeed)
	{
		Speed = newTemporarySpeed;
		foreach(Animator animator in DemonAnimator)
		{
			animator.SetBool("IsBoosting", true);
		}
	}
	
	public void DisableOverridedBoostSpeed(float originalSpeed)
	{
		// The caller supplies the speed to restore. A difficulty change during a boost also
		// overwrites Speed, because UpdateSpeed sets it from MinSpeed.
		Speed = originalSpeed;
		foreach(Animator animator in DemonAnimator)
		{
			animator.SetBool("IsBoosting", false);
		}
	}

    void    UpdateSpeed(float speedIncrease)
    {
        Speed = MinSpeed + speedIncrease;
        foreach(Animator animator in DemonAnimator)
        {
            animator.SetFloat("Speed", Speed);
        }
    }

    void DemonDead()
    {
        enabled = false;
    }

    void    FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so with a 0.02 s step and Speed 5
        // the cart advances 0.1 per call.
        trackManagement.AdvanceCart(Speed * Time.deltaTime);
        transform.position = trackManagement.CartPosition(0f);
        transform.rotation = trackManagement.CartRotation(0f);
        // DemonMoved is invoked without a null check, so it needs a subscriber before the cart is
        // enabled.
        DemonMoved(Speed * Time.deltaTime * distanceMultiplier);
    }

    public void StartCart()
    {
        enabled = true;
        // Advances one step at once so the cart is placed on the track before the first
        // FixedUpdate.
        trackManagement.AdvanceCart(Speed * Time.deltaTime);
        transform.position = trackManagement.CartPosition(0f);
        transform.rotation = trackManagement.CartRotation(0f);
    }
}
