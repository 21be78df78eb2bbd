/*
 * Deactivates its object five seconds after each enable. Disabling the object earlier cancels the
 * pending timer.
 */
using UnityEngine;
using System.Collections;

public class RePool : MonoBehaviour {

	void OnEnable()
	{
		StartCoroutine (RePoolObject ());
	}



	void OnDisable()
	{
		StopAllCoroutines ();
	}

	IEnumerator RePoolObject()
	{

        yield return new WaitForSeconds(5);
			
		this.gameObject.SetActive(false);
	}
}
