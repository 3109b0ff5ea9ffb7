/*
 * Teleporter: Action plays the gate animation and disables the player, then after 0.7 seconds
 * moves the player to GateOut, resets the animation and re-enables the player 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;
using Rooster;
using DG.Tweening;

namespace Platform
{
    public class GateItem : MonoBehaviour
    {
        public Transform GateOut;
        private tk2dSpriteAnimator anim;

        void Start()
        {
            anim = GetComponent<tk2dSpriteAnimator>();
        }

        public void Action()
        {
            anim.Play();
            GameManager.Instance.Player.Disable();
            DOTween.Sequence().AppendInterval(0.7f).AppendCallback(() =>
            {
                GameManager.Instance.Player.transform.position = GateOut.position;
                // The coroutine runs on this gate, so the gate must stay active for those 0.1 s
                // for the player to be re-enabled.
                StartCoroutine("Enable");
                anim.StopAndResetFrame();
            });
        }

        IEnumerator Enable()
        {
            yield return new WaitForSeconds(0.1f);
            GameManager.Instance.Player.Enable();
        }
    }
}
