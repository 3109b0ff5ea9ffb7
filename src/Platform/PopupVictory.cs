/*
 * Victory popup, activated by UIManager before Show runs: Show hides controls, fills the coin and
 * score labels from GoldManager and ScoreManager, unlocks one more level, plays the victory sound
 * and schedules ads; the buttons go to the menu, the map or a replay.
 */
using UnityEngine;
using Platform;
using DG.Tweening;
using Rooster;
using System.Collections.Generic;

namespace Platform
{
	public class PopupVictory : SingletonGame<PopupVictory>
	{
		public UILabel txtCoin;
		public UILabel txtScore;

		/// <summary>
		/// Show indexes entries 0 to 4, so the list needs at least five particle systems.
		/// </summary>
		public List<ParticleSystem> effect;

		public void Show()
		{
			SingletonGame<PlatformGameManager>.Instance.HideController();

			txtCoin.text = SingletonGame<GoldManager>.Instance.NumberGold.ToString();

			txtScore.text = "Score : " + SingletonGame<ScoreManager>.Instance.NumberScore.ToString();

			// The five effects start at 1, 1.5, 2, 2.5 and 3 seconds, each from its own DOTween
			// sequence.
			DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
				{
					effect[0].gameObject.SetActive(true);

					effect[0].Play();
				});

			DOTween.Sequence().AppendInterval(1.5f).AppendCallback(() =>
				{
					effect[1].gameObject.SetActive(true);

					effect[1].Play();
				});

			DOTween.Sequence().AppendInterval(2).AppendCallback(() =>
				{
					effect[2].gameObject.SetActive(true);

					effect[2].Play();
				});

			DOTween.Sequence().AppendInterval(2.5f).AppendCallback(() =>
				{
					effect[3].gameObject.SetActive(true);

					effect[3].Play();
				});

			DOTween.Sequence().AppendInterval(3).AppendCallback(() =>
				{
					effect[4].gameObject.SetActive(true);

					effect[4].Play();
				});


			// PassLevel raises the stored max level by one, unlocking the next button on the map.
			GameSharePref.PassLevel();

			SoundManager.Instance.StopAllMusic();

			SoundManager.Instance.PlaySound("victory");


			DOTween.Sequence().AppendInterval(1.65f).AppendCallback(() =>
			{
				AdmobManager.Instance.ShowInterstitial();
			});

			AdmobManager.Instance.ShowBanner();
		}

		public void OnClickMenu()
		{
			ShowGPlus();

			SoundManager.Instance.PlaySound("click");

			Application.LoadLevel("MenuScene");
		}

		public void OnClickReplay()
		{
			SoundManager.Instance.PlaySound("click");

			Application.LoadLevel("MainGame");
		}

		public void OnClickMap()
		{
			ShowGPlus();

			SoundManager.Instance.PlaySound("click");

			Application.LoadLevel("MapScene");
		}

		public void ShowGPlus()
		{
			// Only levels 2, 5, 8 and 12 call ShowGooglePlus, and only on the Menu or Map buttons,
			// not Replay.
			if (GameSharePref.GetCurrentLevel() == 2 || GameSharePref.GetCurrentLevel() == 5 || GameSharePref.GetCurrentLevel() == 8
				|| GameSharePref.GetCurrentLevel() == 12)
			{
				SingletonGame<RoosterAdManager>.Instance.ShowGooglePlus();
			}
		
		}

	}
}
