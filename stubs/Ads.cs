// Stand-in for the ad services (no ad network and no ad server here): each call is printed, no more,
// and the ad server's answers are plain data as RoosterPopupExit and RoosterPopupUpdate read them.
using UnityEngine;

namespace Rooster
{
    public class AdmobManager : Singleton<AdmobManager>
    {
        public void ShowBanner()
        {
            Host.Print("ad: ShowBanner");
        }

        public void HideBanner()
        {
            Host.Print("ad: HideBanner");
        }

        public void RequestInterstitial()
        {
            Host.Print("ad: RequestInterstitial");
        }

        public void ShowInterstitial()
        {
            Host.Print("ad: ShowInterstitial");
        }
    }

    public class RoosterAdManager : Singleton<RoosterAdManager>
    {
        public void PutViewExitGame()
        {
            Host.Print("ad: PutViewExitGame");
        }

        public void PutClickInExitGame()
        {
            Host.Print("ad: PutClickInExitGame");
        }

        public void PutClickAd(string id)
        {
            Host.Print("ad: PutClickAd " + id);
        }

        public void ShowGooglePlus()
        {
            Host.Print("ad: ShowGooglePlus");
        }
    }

    public class ItemAd : MonoBehaviour
    {
        public GameAd gameAd;
    }

    public class GameAd
    {
        public string _id;
        public string url;
        public GameConfig gameConfig;
    }

    public class GameConfig
    {
        public string message;
        public string url;
        public bool forceUpdate;
    }
}
