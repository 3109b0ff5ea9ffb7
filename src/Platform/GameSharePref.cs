/*
 * Keeps level progress and a one-time setup flag in PlayerPrefs, whose GetInt returns 0 for keys
 * never written, so a fresh save reads max_level 0 and current_level 0.
 */
using UnityEngine;

namespace Platform
{
	public class GameSharePref
	{
		public static void SetMaxLevel()
		{
			int maxLevel = PlayerPrefs.GetInt("max_level");
			maxLevel++;

			PlayerPrefs.SetInt("max_level", maxLevel);
		}

		public static int GetMaxLevel()
		{
			return PlayerPrefs.GetInt("max_level");
		}

		public static void SetCurrentLevel(int currentLevel)
		{
			PlayerPrefs.SetInt("current_level", currentLevel);
		}

		public static int GetCurrentLevel()
		{
			return PlayerPrefs.GetInt("current_level");
		}

		public static void PassLevel()
		{
			// The increment still runs at 25, so the stored max level can reach 26.
			if (PlayerPrefs.GetInt("max_level") <= 25)
			{
				SetMaxLevel();
			}
		}

		public static void SetFirst()
		{
			PlayerPrefs.SetInt("first", 1);
		}

		public static bool IsFirst()
		{
			return (PlayerPrefs.GetInt("first") == 1);
		}
	}
}
