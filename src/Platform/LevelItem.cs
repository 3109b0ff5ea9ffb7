/*
 * One map button per level: SetLevel records the number and whether it is unlocked and sets the
 * door and effect to match, and clicking an unlocked button stores it as the current level and
 * loads MainGame.
 */
using UnityEngine;
using Rooster;

namespace Platform
{
	public class LevelItem : MonoBehaviour
	{
		int level;
		bool isOpen;

		public UILabel txtLevel;
		public UISprite DoorSprite;

		public GameObject effect;

		public void SetLevel(int level, bool isOpen)
		{
			this.level = level;
			this.isOpen = isOpen;

			txtLevel.text = "Level " + level;

			if (isOpen)
			{
				DoorSprite.spriteName = "iron_door (5)";

				effect.SetActive(true);

			}
			else
			{
				effect.SetActive(false);
			}
		}

		void OnClick()
		{
			SoundManager.Instance.PlaySound("click");

			if (isOpen == false)
			{
				return;
			}

			GameSharePref.SetCurrentLevel(level);
			Application.LoadLevel("MainGame");
		}
	}
}
