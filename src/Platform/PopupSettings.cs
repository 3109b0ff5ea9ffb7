/*
 * Pause settings popup: OnEnable sets both labels from SoundManager each time it opens, the
 * toggles flip state and label together, and Resume or Exit leave the pause that UIManager started
 * by setting time scale to 0.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

namespace Platform
{
	public class PopupSettings : SingletonGame<PopupSettings>
	{

		public UILabel txtSound;
		public UILabel txtMusic;

		void OnEnable()
		{
			if (SoundManager.Instance.IsSoundOn)
			{
				txtSound.text = "Sound : On";
			}
			else
			{
				txtSound.text = "Sound : Off";
			}
			
			if (SoundManager.Instance.IsMusicOn)
			{
				txtMusic.text = "Music : On";
			}
			else
			{
				txtMusic.text = "Music : Off";
			}
			
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void OnClickResume()
		{
			SoundManager.Instance.PlaySound("click");

			// Hide only deactivates this object and leaves UIRoot active, unlike
			// UIManager.HidePopupSetting.
			Hide();

			Time.timeScale = 1;

		}

		public void OnClickSound()
		{
			SoundManager.Instance.PlaySound("click");

			if (SoundManager.Instance.IsSoundOn == false)
			{
				txtSound.text = "Sound : On";

				SoundManager.Instance.SoundOn();

			}
			else
			{
				txtSound.text = "Sound : Off";

				SoundManager.Instance.SoundOff();
			}
		}
		
		public void OnClickMusic()
		{
			SoundManager.Instance.PlaySound("click");
			
			if (SoundManager.Instance.IsMusicOn == false)
			{
				txtMusic.text = "Music : On";

				SoundManager.Instance.MusicOn();

				// Turning music back on here restarts the in-game track, not the menu theme.
				SoundManager.Instance.PlayMusic("main_game");
			}
			else
			{
				txtMusic.text = "Music : Off";
				SoundManager.Instance.MusicOff();
			}
		}
		
		public void OnClickExit()
		{
			// Time scale is left at 0 here; MenuScene.Awake sets it back to 1.
			AdmobManager.Instance.ShowInterstitial();

			SoundManager.Instance.PlaySound("click");

			Application.LoadLevel("MenuScene");
		}

	}
}
