/*
 * Exit dialog: pressing Escape moves it on screen and shows an ad item, unless the update popup is
 * open. The static IsShow flags of the two popups let each one check the other. Its buttons log a
 * click and open the ad's link, quit the app, or hide the dialog by moving it 2000 units away.
 */
using Rooster;
using UnityEngine;
using Platform;

namespace Rooster
{
    public class RoosterPopupExit : SingletonGame<RoosterPopupExit>
    {
        public ItemAd itemAd;
        public static bool IsShow = false;

        //--------------------------------------------------------------------------------
        //--------Show with Exit Game
        //--------------------------------------------------------------------------------
        public void Show()
        {
            IsShow = true;
            RoosterAdManager.Instance.PutViewExitGame();
            itemAd.gameObject.SetActive(true);
            // The dialog is shown and hidden by moving it, not by deactivating it, so its Update
            // keeps listening for Escape.
            transform.localPosition = Vector3.zero;
        }

        public void Hide()
        {
            MenuScene.Instance.box.SetActive(false);
            itemAd.gameObject.SetActive(false);
            transform.localPosition = Vector3.one * 2000;
            IsShow = false;
        }

        public void OnClickTry()
        {
            // The button does nothing until an ad has been assigned to itemAd.
            if (itemAd.gameAd == null)
                return;

            // Both the exit-screen click and the ad's id are logged before the link opens.
            RoosterAdManager.Instance.PutClickInExitGame();
            RoosterAdManager.Instance.PutClickAd(itemAd.gameAd._id);
            Application.OpenURL(itemAd.gameAd.url);
        }

        public void OnClickExit()
        {
            Application.Quit();
        }

        public void OnClickCancel()
        {
            Hide();
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (RoosterPopupUpdate.IsShow)
                    return;
                Show();
            }
        }
    }
}
