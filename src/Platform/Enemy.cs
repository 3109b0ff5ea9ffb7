/*
 * Drives one enemy: on enable it caches its movement controller, optional head collider, body
 * collider and path tween, and sets whether it walks at once. It starts walking when EnemyMove is
 * called, is destroyed on touching an Out-tagged trigger, and adds 10 points on each kill.
 * HeadDeath squashes it to a fifth of its height, turns off its body collider and movement, and
 * destroys it 0.4 seconds later; UpdateHeath destroys it at once.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;


namespace Platform
{
    public class Enemy : MonoBehaviour
    {
        /// <summary>
        /// Not read; UpdateHeath kills the enemy in one call.
        /// </summary>
        public int heath;
        private CorgiController corgiController;
        private BoxCollider2D headBox;
        private BoxCollider2D bodyBox;
        private DOTweenPath path;

        [Header("active corgi controller")]
        public bool corgiActive;

        void OnEnable()
        {
            corgiController = GetComponent<CorgiController>();

            path = GetComponent<DOTweenPath>();

            // Only enemies with a child named "Head" get a head collider, and every later use
            // checks it for null.
            if (transform.FindChild("Head"))
            {
                headBox = transform.FindChild("Head").GetComponent<BoxCollider2D>();
            }

            bodyBox = GetComponent<BoxCollider2D>();

            // corgiActive chooses whether the enemy walks from the start or waits for EnemyMove.
            if (corgiController != null)
            {
                if (corgiActive)
                    corgiController.enabled = true;
                else
                    corgiController.enabled = false;
            }
        }

        void OnTriggerEnter2D(Collider2D col)
        {
            if (col.CompareTag(Tags.Out))
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// When the player leaves this enemy's trigger, the head collider is turned back on,
        /// undoing DeActiveHead.
        /// </summary>
        void OnTriggerExit2D(Collider2D col)
        {
            if (col.CompareTag(Tags.Player))
            {
                ActiveHead();
            }
        }

        public void EnemyMove()
        {
            if (corgiController != null && !corgiController.enabled)
                corgiController.enabled = true;
        }

        /// <summary>
        /// Plays the death sound, adds 10 points and destroys the enemy at once, with no squash
        /// animation.
        /// </summary>
        public void UpdateHeath()
        {
            SoundManager.Instance.PlaySound("enemy_die");
            SingletonGame<ScoreManager>.Instance.UpdateScore(10);
            Destroy(gameObject);
        }

        public void ActiveHead()
        {
            if (headBox != null)
            {
                headBox.enabled = true;
            }
        }

        public void DeActiveHead()
        {
            if (headBox != null)
            {
                headBox.enabled = false;
            }
        }

        public void HeadDeath()
        {
            // Enemies with both a head and a controller stop by disabling the controller; the
            // other branch pauses the path tween instead, and needs a DOTweenPath and a body
            // collider.
            if (headBox != null && corgiController != null)
            {
                transform.DOScaleY(0.2f, 0.1f).SetEase(Ease.Linear);
                corgiController.enabled = false;
                bodyBox.enabled = false;
                SoundManager.Instance.PlaySound("enemy_die");
                // The 10 points are added only when the 0.4 s delay ends, together with the
                // destruction.
                DOTween.Sequence().AppendInterval(0.4f).AppendCallback(() =>
                {
                    SingletonGame<ScoreManager>.Instance.UpdateScore(10);
                    Destroy(gameObject);
                });
            }
            else
            {
                path.DOPause();
                bodyBox.enabled = false;
                transform.DOScaleY(0.2f, 0.1f).SetEase(Ease.Linear);
                SoundManager.Instance.PlaySound("enemy_die");
                DOTween.Sequence().AppendInterval(0.4f).AppendCallback(() =>
                {
                    SingletonGame<ScoreManager>.Instance.UpdateScore(10);
                    Destroy(gameObject);
                });
            }
        }

        /// <summary>
        /// Negating the x scale mirrors the enemy; a second call restores it.
        /// </summary>
        public void FlipFace()
        {
            Vector3 tempScale = transform.localScale;
            tempScale.x *= -1;
            transform.localScale = tempScale;
        }
    }
}
