/*
 * Opens in-game popups: each Show activates UIRoot and the popup object before calling its script,
 * so the popup is active when its code runs, and settings pauses by setting time scale to 0.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

namespace Platform
{
	public class UIManager : SingletonGame<UIManager>
	{
		public GameObject UIRoot;
		public GameObject popupVictory;
		public GameObject popupLose;
		public GameObject popupSettings;
		

		public void ShowPopupVictory()
		{
			UIRoot.SetActive(true);

			popupVictory.SetActive(true);

			SingletonGame<PopupVictory>.Instance.Show();

		}
		
		public void ShowPopupLose()
		{
			UIRoot.SetActive(true);
			popupLose.SetActive(true);
			SingletonGame<PopupLose>.Instance.Show();
		}
		
		public void ShowPopupSetting()
		{
			// Settings cannot open over a win or lose popup.
			if (popupLose.activeSelf || popupVictory.activeSelf)
			{
				return;
			}

			UIRoot.SetActive(true);
			Time.timeScale = 0;

			popupSettings.SetActive(true);
		}
		
		public void HidePopupSetting()
		{
			UIRoot.SetActive(false);
			Time.timeScale = 1.0f;
			popupSettings.SetActive(false);
		}

	}


}
