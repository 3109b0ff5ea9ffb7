/*
 * Pooled explosion effect that replays its animation each time it is spawned and returns itself to
 * the pool after timeDestroy seconds.
 */
using UnityEngine;
using System.Collections;
using Rooster;

namespace Platform
{
    public class Explosion : MonoBehaviour
    {
        public float timeDestroy;
        private Transform trans;
        private tk2dSpriteAnimator anim;

        void Awake()
        {
            anim = GetComponent<tk2dSpriteAnimator>();
            trans = transform;
        }

        void OnEnable()
        {
            StartCoroutine("DestroyExplosion");
        }

        void OnDisable()
        {
            // Stopping here means an explosion despawned early never runs a stale despawn after it
            // is reused.
            StopAllCoroutines();
        }

        IEnumerator DestroyExplosion()
        {
            anim.Play();
            yield return new WaitForSeconds(timeDestroy);
            PoolUtils.Despawn(trans);
        }
    }
}
