/*
 * Keeps one trail effect under the left engine. Each SetTrail destroys the previous copy and
 * parents a new one with a zeroed local position, zeroed rotation and unit scale.
 */
using UnityEngine;

public class TrailManager : MonoBehaviour {

	[SerializeField] Transform leftEngine;

	GameObject m_Trail = null;

	public void SetTrail(GameObject trail)
	{
		if (m_Trail != null) {
			Destroy (m_Trail);
		}

		m_Trail = Instantiate (trail);
		m_Trail.transform.parent = leftEngine.transform;
		m_Trail.transform.localPosition = Vector3.zero;
		m_Trail.transform.localEulerAngles = Vector3.zero;
		m_Trail.transform.localScale = Vector3.one;

	}
}
