/*
 * Pickup item whose Action applies an effect chosen by its type. Gold, bullet and key play a
 * sound, raise their counters and destroy the item; jetpack refills the player's jetpack, helper
 * shows its hint, and a checkpoint saves its position once. Hidden items, such as containers, are
 * opened by Eat when the caller is not the player, showing a short rising copy of the reward.
 * Every type except checkpoint bobs up and down while it exists.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

namespace Platform
{
    public class ItemGame : MonoBehaviour
    {
        public enum ItemType
        {
            Gold,
            Bullet,
            Key,
            CheckPoint,
            Jetpack,
            Helper,
        }

        public ItemType itemType;

        [Header("Item ẩn như các bình, lọ...")]
        public bool isHidden;

        [Header("Mô tả trợ giúp")]
        public string descriptionHelper;

        private bool hasCheckPoint;

        void Start()
        {
            if (itemType != ItemType.CheckPoint)
            {
                // Each item moves to a random offset within ±0.1 units and back every 0.8 s,
                // looping forever, so nearby items do not bob in step.
                transform.DOMoveY(transform.position.y + Random.Range(-0.1f, 0.1f), 0.8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

            }
        }

        public void Action()
        {
            // This overload treats the caller as not the player, so a hidden item is opened.
            Action(false);
        }

        public void Action(bool isPlayer)
        {
            switch (itemType)
            {
                case ItemType.Gold:
                    SoundManager.Instance.PlaySound("get_coin");
                    GoldManager.Instance.AddGold();
                    DestroyItem();
                    break;
                case ItemType.Bullet:
                    SoundManager.Instance.PlaySound("get_bullet");
                    BulletManager.Instance.AddBullet(1);
                    DestroyItem();
                    break;
                case ItemType.Key:
                    SoundManager.Instance.PlaySound("get_key");
                    KeyManager.Instance.AddKey();
                    DestroyItem();
                    break;
                case ItemType.Jetpack:
                    SingletonGame<PlatformGameManager>.Instance.Player.ResetJetpack();
                    DestroyItem();
                    break;
                // Helper items are not destroyed, so the hint shows again on every touch.
                case ItemType.Helper:
                    HelperManager.Instance.Show(descriptionHelper);
                    break;
                case ItemType.CheckPoint:
                    // The flag limits each checkpoint to saving on its first activation, so
                    // passing an older checkpoint again does not overwrite a newer one.
                    if (!hasCheckPoint)
                    {
                        CheckPointManager.Instance.SaveCheckPoint(transform.position);
                        hasCheckPoint = true;
                    }
                    break;
                default:
                    break;
            }
            // Eat still runs after DestroyItem because Unity destroys objects at the end of the
            // frame, not immediately.
            Eat(isPlayer);
        }

        void Eat(bool isPlayer)
        {
            // Visible items stop here; a hidden item touched by the player also stays, and only a
            // non-player call opens it.
            if (!isHidden)
                return;
            
            if (!isPlayer)
            {
                switch (itemType)
                {
                    case ItemType.Gold:
                        // The pooled "Gold" sprite rises 0.5 units over 0.5 s from the item's
                        // position, then is despawned; it is only a visual, since the gold was
                        // already added in Action.
                        var transGold = PoolUtils.Spawn("Gold", transform.position, Quaternion.identity);
                        transGold.DOMoveY(transGold.position.y + 0.5f, 0.5f).OnComplete(() =>
                            {
                                PoolUtils.Despawn(transGold);
                            });
                        break;
                    case ItemType.Bullet:
                        var transBullet = PoolUtils.Spawn("Bullet", transform.position, Quaternion.identity);
                        transBullet.DOMoveY(transBullet.position.y + 0.5f, 0.5f).OnComplete(() =>
                            {
                                PoolUtils.Despawn(transBullet);
                            });
                        break;
                    case ItemType.Key:
                        var transKey = PoolUtils.Spawn("Key", transform.position, Quaternion.identity);
                        transKey.DOMoveY(transKey.position.y + 0.5f, 0.5f).OnComplete(() =>
                            {
                                PoolUtils.Despawn(transKey);
                            });
                        break;
                    default:
                        break;
                }
                Destroy(gameObject);
            }
        }

        void DestroyItem()
        {
            Destroy(gameObject);
        }
    }
}
