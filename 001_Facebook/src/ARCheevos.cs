/*
 * Awards portal achievements when the tracking event reports a target whose name contains
 * "Portal", shows a popup, and keeps a persisted progress counter that is passed to the popup and
 * raised after each new award.
 */
using UnityEngine;
using Vuforia;

public class ARCheevos : MonoBehaviour
{
		public AchievementPopup achievementPopup;
		public AchievementsControl achievementsControl;
		private int Level;
	
    	void Start()
	{
			// A stored 0 means no progress yet, so the counter starts at 1.
			Level = PlayerPrefs.GetInt("Portalprogress");
			if (Level == 0){
				PlayerPrefs.SetInt("Portalprogress",1);
				Level = 1;
			}
			DefaultTrackableEventHandler.trackerChanged += NewTrackable;
	}

	private void NewTrackable (string trackableName)
	{
		if (trackableName.Contains("Portal")){
				int lastindex = trackableName.Length-1;
				// Keeps only the last character, so "Portal3" gives 3 and achievement index 2.
				string portalNumberText= trackableName.Remove(0,lastindex);
				int portalNumber = int.Parse (portalNumberText);
				Debug.Log("Scanned Portal Number: " + portalNumber);

				if (achievementsControl.HasAchieved (0,portalNumber-1)){
					return;
				} else {
					achievementsControl.SetAchievementComplete(0,portalNumber-1);

					achievementPopup.SetAchievement(achievementsControl.GetIconSprite(0), achievementsControl.GetTitle(0,portalNumber-1), achievementsControl.GetDescription(0,portalNumber-1),Level, true);

					Debug.Log("Triggered achievement popup for Portal" + portalNumber);
					Level=Level+1;
					PlayerPrefs.SetInt("Portalprogress",Level);
				}
		}
	}

		void OnDestroy() 
		{
				// Unsubscribing stops the static event from calling into a destroyed component.
				DefaultTrackableEventHandler.trackerChanged -= NewTrackable;
		}
}
