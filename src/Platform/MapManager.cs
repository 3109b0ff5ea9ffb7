/*
 * Builds the level map on scene start: adds maxLevel button copies under the grid, unlocks each
 * one up to the stored max level, lays the grid out and shows the banner.
 */
using UnityEngine;
using Rooster;

namespace Platform
{
	public class MapManager : SingletonGame<MapManager>
	{
		public GameObject levelPref;
		public UIGrid gridMain;
		public int maxLevel = 25;

		// Use this for initialization
		void Start()
		{
			for (int i = 0; i < maxLevel; i++)
			{
				GameObject item = NGUITools.AddChild(gridMain.gameObject, levelPref);
				LevelItem levelItem = item.GetComponent<LevelItem>();

				// Example: a stored max of 3 unlocks levels 1 to 3 and locks 4 to 25.
				if (i + 1 <= GameSharePref.GetMaxLevel())
				{
					levelItem.SetLevel(i + 1, true);
				}
				else
				{
					levelItem.SetLevel(i + 1, false);
				}
			}

			gridMain.Reposition();

			AdmobManager.Instance.ShowBanner();
		}
		
		public void OnClickExit()
		{
			Application.LoadLevel("MenuScene");
		}
		
		
	}
}
