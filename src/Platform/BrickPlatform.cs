using UnityEngine;
using System.Collections;
using DG.Tweening;
using Rooster;

namespace Platform
{
    /// <summary>
    /// Crumbling brick: it explodes one second after Action and returns to its start position four
    /// seconds after Action.
    /// </summary>
    public class BrickPlatform : MonoBehaviour
    {
        Vector3 currentPos;

        void Start()
        {
            currentPos = transform.position;
        }

        public void Action()
        {
            // Kills the running cycle, its coroutine and its tweens on this transform, so only
            // the new break and restore cycle runs.
            transform.DOKill();
            StopAllCoroutines();
            StartCoroutine("DestroyBrick");

            DOTween.Sequence().SetTarget(transform).AppendInterval(4).AppendCallback(() =>
            {
                transform.position = currentPos;
            });
        }

        IEnumerator DestroyBrick()
        {
            yield return new WaitForSeconds(1);
            PoolUtils.Spawn("[Explosion]Explosion1", transform.position, Quaternion.identity);
            // Moved far away instead of destroyed so the delayed callback can put it back.
            transform.position = Vector3.one * 5000;
        }
    }
}
