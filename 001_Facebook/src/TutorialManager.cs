/*
 * Singleton that runs the swipe tutorial from a serialized list of expected directions. A trigger
 * calls UpdateTutorial, which shows the arrow for the current step, subscribes to swipes and
 * pauses the game. A matching swipe advances the index, unpauses, unsubscribes and moves the demon
 * that way; a wrong swipe is only logged. Finishing the list returns control to the player and
 * stores tutorial = 1.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{

	static TutorialManager m_Instance = null;
	public static TutorialManager Instance {
		get {
			return m_Instance;
		}
	}

	public SwipeDetection SwipeDetection;
	public DemonControl DemonController;


	public enum SwipeDirection
	{
		Up = 0,
		Right = 1,
		Left = 2,
		Down = 3
	}

	[SerializeField] SwipeDirection[] SwipeDirectionList;
	[SerializeField] int currentIndex = 0;

	float horizontalSwipe = -5;
	float verticalSwipe = -5;

	void Awake ()
	{
		m_Instance = this;
	}



	void Start ()
	{
		int tutorial = PlayerPrefsSecure.GetInt ("tutorial");

		// A stored 0 forces the tutorial track. A stored 1 still puts the demon under tutorial
		// override but leaves the tutorial track off. Any other value does neither.
		switch (tutorial) {
		case 0:
			ProcessTutorial (true);
			break;
		case 1:
			ProcessTutorial (false);
			break;
		}
	}

	void SwipedLeft ()
	{
		EvaluateSwipe (SwipeDirection.Left);
	}

	void SwipedRight ()
	{
		EvaluateSwipe (SwipeDirection.Right);
	}

	void SwipedUp ()
	{
		EvaluateSwipe (SwipeDirection.Up);
	}

	void SwipedDown ()
	{
		EvaluateSwipe (SwipeDirection.Down);
	}

	public void UnSubscribeToSwipes ()
	{
		SwipeDetection.SwipeLeft -= SwipedLeft;
		SwipeDetection.SwipeRight -= SwipedRight;
		SwipeDetection.SwipeUp -= SwipedUp;
		SwipeDetection.SwipeDown -= SwipedDown;
	}


	public void SubscribeToSwipes ()
	{
		SwipeDetection.SwipeLeft += SwipedLeft;
		SwipeDetection.SwipeRight += SwipedRight;
		SwipeDetection.SwipeUp += SwipedUp;
		SwipeDetection.SwipeDown += SwipedDown;
	}



	void ProcessTutorial (bool isFirstTime)
	{
		horizontalSwipe = -5;
		verticalSwipe = -5;

		DemonController.overridedTutorial = true;

		TrackManagement.Instance.forceTutorial = isFirstTime;
	}

	public void UpdateTutorial ()
	{
		// Maps the expected swipe to a unit vector for the arrow, for example Left gives (-1, 0).
		switch (SwipeDirectionList [currentIndex]) {
		case SwipeDirection.Up:
			HudManager.Instance.TutArrow.UpdateHUD (new Vector2 (0, 1));

			break;
		case SwipeDirection.Down:
			HudManager.Instance.TutArrow.UpdateHUD (new Vector2 (0, -1));

			break;
		case SwipeDirection.Left:
			HudManager.Instance.TutArrow.UpdateHUD (new Vector2 (-1, 0));

			break;
		case SwipeDirection.Right:
			HudManager.Instance.TutArrow.UpdateHUD (new Vector2 (1, 0));
			break;

		}

		// Swipes are listened to only while a step is waiting, and the pause stays on until a
		// correct swipe arrives.
		SubscribeToSwipes ();
		PauseManager.Instance.TutorialTogglePause (true);
	}

	void EvaluateSwipe (SwipeDirection swipeDirection)
	{
		if (DidSwipePass (swipeDirection)) {
			// Advancing before the end check means that, with three steps, the third correct swipe
			// makes the index 3 and completes the tutorial.
			currentIndex++;
			PauseManager.Instance.TutorialTogglePause (false);
			HudManager.Instance.TutArrow.FadeUIOut ();
			UnSubscribeToSwipes ();


			// The override coroutine runs on this component, so its lifetime follows this object.
			switch (swipeDirection) {
			case SwipeDirection.Up:
				StartCoroutine(DemonController.OverrideController (DemonControl.Direction.Up));
			
				break;
			case SwipeDirection.Down:
				StartCoroutine(DemonController.OverrideController (DemonControl.Direction.Down));
				break;
			case SwipeDirection.Left:
				StartCoroutine(DemonController.OverrideController (DemonControl.Direction.Left));
				break;
			case SwipeDirection.Right:
				StartCoroutine(DemonController.OverrideController (DemonControl.Direction.Right));
				break;
			}

			if (currentIndex >= SwipeDirectionList.Length) {
				CompletedTutorial ();
			}

		} else {
			Debug.Log ("Wrong swipe direction");
		}
	}

	bool DidSwipePass (SwipeDirection swipeDirection)
	{
		if (swipeDirection == SwipeDirectionList [currentIndex]) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Clears both tutorial overrides, gives the player control and saves the flag, so Start takes
	/// the case 1 path next time.
	/// </summary>
	void CompletedTutorial ()
	{
		Debug.Log ("COMPLETED TUTORIAL");
		TrackManagement.Instance.forceTutorial = false;

		DemonController.overridedTutorial = false;
		DemonController.AllowControl ();

		PlayerPrefsSecure.SetInt ("tutorial", 1);

		GameState.Instance.TriggerCompletedTutorial ();
	}

	/// <summary>
	/// Returns to the first step: index 0, demon overridden, arrow faded, handlers removed and the
	/// tutorial track forced on.
	/// </summary>
	public void ResetTutorial ()
	{
		Debug.Log ("Reset Tutorial");
		currentIndex = 0;
		horizontalSwipe = -5;
		verticalSwipe = -5;
		DemonController.overridedTutorial = true;
		DemonController.StopAllCoroutines ();
		HudManager.Instance.TutArrow.FadeUIOut ();
		// Removing handlers that were never added does nothing, so this also works when no step is
		// waiting.
		UnSubscribeToSwipes ();
		TrackManagement.Instance.forceTutorial = true;
	}
}
