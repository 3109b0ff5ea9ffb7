/*
 * Lose popup, activated by UIManager before Show runs: Show hides controls, stops music, plays the
 * game-over sound, shows the banner and, 1.65 seconds later, an interstitial; Replay reloads
 * MainGame on the stored level.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

namespace Platform
{
	public class PopupLose : SingletonGame<PopupLose>
    {
		public void Show()
		{
			SingletonGame<PlatformGameManager>.Instance.HideController();
			
			SoundManager.Instance.StopAllMusic();

			SoundManager.Instance.PlaySound("game_over");


			DOTween.Sequence().AppendInterval(1.65f).AppendCallback(() =>
			{
				AdmobManager.Instance.ShowInterstitial();
			});

			AdmobManager.Instance.ShowBanner();

		}
		
		public void OnClickMenu()
		{
			SoundManager.Instance.PlaySound("click");

			Application.LoadLevel("MenuScene");
		}
		
		public void OnClickReplay()
		{
			SoundManager.Instance.PlaySound("click");

			Application.LoadLevel("MainGame");
		}

	}
}
