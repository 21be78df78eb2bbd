/*
 * Holds a credit balance loaded from secure prefs, changed through add, remove and score
 * conversion, and announced to subscribers through OnCreditsUpdate. The balance is written back on
 * destroy, on pause, or when a conversion asks to save.
 */
using UnityEngine;

public class CurrencySystem : MonoBehaviour
{
	public delegate void CreditsUpdateCallback(int credits);
	public event CreditsUpdateCallback OnCreditsUpdate;

	public int credits{
		get{
			return _credits;
		}
	}

	private int _credits = 0;
	private string keyPrefix = "atg_currency";

	// The amount of credits per score to earn.
	private float creditsPerScore = 0.133f;

	void Start()
	{
		Initialize();
	}

	void Initialize()
	{
		_credits = PlayerPrefsSecure.GetInt(keyPrefix);

		Debug.Log("CurrencySystem::Initialize() - Credits = " + credits);
		TriggerCallbacks();
	}

	public void AddCredits(int amount)
	{
		_credits += amount;

		Debug.Log("CurrencySystem::AddCredits() = " + amount);
		Debug.Log("CurrencySystem::Credits() = " + credits);

		TriggerCallbacks();
	}

	public void RemoveCredits(int amount)
	{
		_credits -= amount;

		// Removal never leaves a negative balance; removing 50 from 30 gives 0.
		if(_credits < 0)
		{
			Debug.LogWarning("CurrencySystem::RemoveCredits - Credits capped at 0.");
			_credits = 0;
		}
		Debug.Log("CurrencySystem::RemoveCredits() = " + amount);
		Debug.Log("CurrencySystem::Credits() = " + credits);

		TriggerCallbacks();
	}

	public void Reset()
	{
		// Unlike add and remove, Reset neither raises the event nor writes to storage.
		_credits = 0;

		Debug.Log("CurrencySystem::Reset() = " + credits);
	}

	void OnDestroy()
	{
		WriteToDisc();
	}

	void OnApplicationPause(bool pause)
	{
		if(pause == true)
		{
			WriteToDisc();
		}
	}

	void WriteToDisc()
	{
		PlayerPrefsSecure.SetInt(keyPrefix, credits);
	}

	void TriggerCallbacks()
	{
		// An event with no subscribers is null, so this check avoids a null call.
		if(OnCreditsUpdate != null)
		{
			OnCreditsUpdate(_credits);
		}
	}

	// Performs the calculation from score to credits
	public int ScoreToCredits(int score, bool saveCredits = false)
	{
		Debug.Log("CurrencySystem::ScoreToCredits() - Score: " + score);
		// Credits are floored, so a score of 100 gives 13.3 and earns 13.
		int creditsEarned = Mathf.FloorToInt(score * creditsPerScore);
		AddCredits(creditsEarned);

		if(saveCredits == true)
		{
			WriteToDisc();
		}

		return creditsEarned;
	}
}
