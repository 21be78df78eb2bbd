/*
 * Singleton that swaps the scene skybox to match the current world.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkyboxManager : MonoBehaviour
{
	static SkyboxManager m_Instance = null;
	public static SkyboxManager Instance
    {
		get
        {
			return m_Instance;
		}
	}

	[SerializeField] Material skyBox_FireMat;
	[SerializeField] Material skyBox_IceMat;
	[SerializeField] Material skyBox_SpaceMat;

	List<Material> skyBoxList;

	void Awake ()
	{
		m_Instance = this;

		skyBoxList = new List<Material> ();
		skyBoxList.Add (skyBox_FireMat);
		skyBoxList.Add (skyBox_IceMat);
		skyBoxList.Add (skyBox_SpaceMat);
	}

	public void ChangeSkyTo (TrackBlock.WorldType world)
	{
		// The list is ordered fire, ice, space, so world values start at 1: value 1 selects fire
		// and value 3 selects space.
		RenderSettings.skybox = skyBoxList [(int)world - 1];
	}
}
