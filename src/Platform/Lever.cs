/*
 * One-shot lever: the first Enable call plays its animation and shows the hidden jumper object,
 * and later calls do nothing because isPlay stays true.
 */
using UnityEngine;

namespace Platform
{
    public class Lever : MonoBehaviour 
    {
        public GameObject jumper;
        private tk2dSpriteAnimator anim;
        bool isPlay;

        void Start()
        {
            jumper.SetActive(false);
            anim = GetComponent<tk2dSpriteAnimator>();
        }

        public void Enable()
        {
            if(isPlay)
                return;

            isPlay = true;
            anim.Play();
            jumper.SetActive(true);
        }
    }
}
