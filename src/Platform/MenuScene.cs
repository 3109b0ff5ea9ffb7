/*
 * Main menu: Awake wires the four tk2d buttons, runs first-launch setup, matches the sound and
 * music icons to SoundManager state and starts the theme if music is on; the handlers load other
 * scenes or flip sound or music with its icon, and Escape opens the exit popup.
 */
using UnityEngine;
using Rooster;

namespace Platform
{
	public class MenuScene : SingletonGame<MenuScene>
	{
		public tk2dButton btnPlay;
		public tk2dButton btnMoreGame;
		public tk2dButton btnSound;
		public tk2dButton btnMusic;

		public tk2dSprite soundSprite;
		public tk2dSprite musicSprite;

		public GameObject box;
		/// <summary>
		/// When ticked in the inspector, every PlayerPrefs key is wiped before the first-launch
		/// check, so that setup runs again.
		/// </summary>
		public bool clearData;

		void Awake()
		{
			if (clearData)
			{
				PlayerPrefs.DeleteAll();
			}
			
			btnPlay.ButtonDownEvent += OnClickPlay;
			btnMoreGame.ButtonDownEvent += OnClickMoreGame;
			btnSound.ButtonDownEvent += OnClickSound;
			btnMusic.ButtonDownEvent += OnClickMusic;

			// IsFirst is true only once SetFirst has stored 1, so this block runs once per fresh
			// save: max_level goes from the default 0 to 1, unlocking level 1, and sound and music
			// are both switched on.
			if (GameSharePref.IsFirst() == false)
			{
				GameSharePref.SetMaxLevel();

				SoundManager.Instance.SoundOn();

				SoundManager.Instance.MusicOn();

				GameSharePref.SetFirst();
			}
		
			if (SoundManager.Instance.IsSoundOn)
			{
				soundSprite.SetSprite("slice294_94");
			}
			else
			{
				soundSprite.SetSprite("slice2174_");
			}

			if (SoundManager.Instance.IsMusicOn)
			{
				musicSprite.SetSprite("slice293_93");
				SoundManager.Instance.PlayMusic("bg_theme");
			}
			else
			{
				musicSprite.SetSprite("slice2173_");
			}

			// The settings popup sets time scale to 0 and its exit button loads this scene without
			// restoring it, so it is reset here.
			Time.timeScale = 1;

			AdmobManager.Instance.ShowBanner();

		}
		
		public void OnClickPlay(tk2dButton source)
		{
			SoundManager.Instance.PlaySound("click");

			Application.LoadLevel("MapScene");

		}

		public void OnClickMoreGame(tk2dButton source)
		{
			SoundManager.Instance.PlaySound("click");

			Application.LoadLevel("MoreGameLandscape");

		}

		public void OnClickFacebook(tk2dButton source)
		{
		}

		public void OnClickSound(tk2dButton source)
		{
			SoundManager.Instance.PlaySound("click");

			if (SoundManager.Instance.IsSoundOn == false)
			{
				soundSprite.SetSprite("slice294_94");
				SoundManager.Instance.SoundOn();

			}
			else
			{
				soundSprite.SetSprite("slice2174_");
				SoundManager.Instance.SoundOff();
			}
		}

		public void OnClickMusic(tk2dButton source)
		{
			SoundManager.Instance.PlaySound("click");


			if (SoundManager.Instance.IsMusicOn == false)
			{
				musicSprite.SetSprite("slice293_93");

				SoundManager.Instance.MusicOn();

				SoundManager.Instance.PlayMusic("bg_theme");
			}
			else
			{
				musicSprite.SetSprite("slice2173_");

				SoundManager.Instance.MusicOff();
			}
		}

		/// <summary>
		/// Escape opens the exit popup, with box shown behind it, unless the update popup is open.
		/// </summary>
		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) && !RoosterPopupUpdate.IsShow)
			{
				box.SetActive(true);

				SingletonGame<RoosterPopupExit>.Instance.Show();

			}
		}

	}
}
