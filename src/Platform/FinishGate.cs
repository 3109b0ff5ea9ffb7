/*
 * Level exit: once all keys are collected, Action plays the gate animation, disables the player
 * and shows the victory popup 0.7 seconds later; before that it does nothing.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

namespace Platform
{
    public class FinishGate : MonoBehaviour
    {
        private tk2dSpriteAnimator anim;

        void Start()
        {
            anim = GetComponent<tk2dSpriteAnimator>();
        }

        public void Action()
        {
            if (KeyManager.Instance.IsFinish())
            {
                anim.Play();
                GameManager.Instance.Player.Disable();
                DOTween.Sequence().AppendInterval(0.7f).AppendCallback(() =>
                {
                    UIManager.Instance.ShowPopupVictory();
                });
            }
        }
    }
}
