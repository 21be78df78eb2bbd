/*
 * Changes the player model's look. NewSuit puts one material on the body and both wings and
 * restores the default body mesh, while NewMesh swaps only the body mesh. Start applies the dev
 * material.
 */
using UnityEngine;

public class SuitManager : MonoBehaviour
{

	[SerializeField] SkinnedMeshRenderer mainBody;
	[SerializeField] MeshRenderer leftWing;
	[SerializeField] MeshRenderer rightWing;

	[SerializeField] Material devMaterial;

	[SerializeField] Mesh defaultMesh;

	void Start ()
	{
		Dev ();
	}

	public void NewSuit (Material newSuitMaterial)
	{
		mainBody.material = newSuitMaterial;
		leftWing.material = newSuitMaterial;
		rightWing.material = newSuitMaterial;
		mainBody.sharedMesh = defaultMesh;
	}

	public void NewMesh (Mesh newMesh)
	{
		mainBody.sharedMesh = newMesh;
	}

	void Dev ()
	{
		NewSuit (devMaterial);
	}
}
