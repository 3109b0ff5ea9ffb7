/*
 * Update prompt that shows the message from a GameAd's config and refuses to open while the exit
 * popup is showing. Download opens the config's link and hides the prompt.
 */
using Rooster;
using UnityEngine;
using Platform;

namespace Rooster
{
    public class RoosterPopupUpdate : SingletonGame<RoosterPopupUpdate>
    {
        public static bool IsShow = false;
        public GameAd GameAd { get; set; }
        public UILabel txtMessage;

        public void Show(GameAd gameAd)
        {
            if (RoosterPopupExit.IsShow)
                return;

            MenuScene.Instance.box.SetActive(true);
            // The prompt is shown at the world origin and hidden by moving it 1000 units away, not
            // by deactivating it.
            transform.position = Vector3.zero;
            GameAd = gameAd;

            IsShow = true;
            txtMessage.text = GameAd.gameConfig.message;
        }

        public void OnClickDownload()
        {
            Application.OpenURL(GameAd.gameConfig.url);
            Hide();
        }

        public void OnCancel()
        {
            // With forceUpdate set, cancelling quits the app; Hide still runs, since
            // Application.Quit does not end this method.
            if (GameAd.gameConfig.forceUpdate)
                Application.Quit();
            Hide();
        }

        public void Hide()
        {
            MenuScene.Instance.box.SetActive(false);
            transform.position = Vector3.one * 1000;
            IsShow = false;
        }
    }
}
