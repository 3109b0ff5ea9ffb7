/*
 * Sets up a level scene: Awake resets time scale, instantiates the map prefab named from the
 * stored current level, starts game music, hides the banner, requests an interstitial, and shows
 * the tutorial only on level 1. Other scripts use the singleton to register Player and hide the
 * controller.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

namespace Platform
{
	public class PlatformGameManager : SingletonGame<PlatformGameManager>
	{
		public JetpackBar JetpackBar;


		public Player Player{ get; set;}

		public tk2dButton buttonPause;

		public GameObject controller;

		public GameObject tutorial;
		public tk2dButton buttonSkip;

		private void Awake()
		{
			Time.timeScale = 1;

			int mapIndex = GameSharePref.GetCurrentLevel();

			// Example: current level 3 loads Resources path "[w1_map3]", active and not kept
			// across scenes.
			Utils.LoadPrefab("[w1_map" + mapIndex + "]", true, false);

			SoundManager.Instance.PlayMusic("main_game");

			AdmobManager.Instance.HideBanner();

			AdmobManager.Instance.RequestInterstitial();

			if (GameSharePref.GetCurrentLevel() == 1)
			{
				buttonSkip.ButtonDownEvent+=OnClickSkip;

				tutorial.SetActive(true);
			}
			else
			{
				tutorial.SetActive(false);
			}
		}

		void OnClickSkip(tk2dButton source)
		{
			DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() => 
				{
				tutorial.SetActive(false);
					
				}
			);
		}

		void Start()
		{
			buttonPause.ButtonDownEvent += OnClickPause;
		}

		void OnClickPause(tk2dButton source)
		{
			SingletonGame<UIManager>.Instance.ShowPopupSetting();
		}

		public void HideController()
		{
			controller.SetActive(false);
		}
	
	}
}
