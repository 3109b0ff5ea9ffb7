/*
 * Holds the player's lives, starting at 3, and shows them as "x" plus the count.
 */
using UnityEngine;
using Rooster;

namespace Platform
{
    public class LifeManager : SingletonGame<LifeManager>
    {
        public int NumberLife { get; set; }
        public tk2dTextMesh TxtLife;

        void Start()
        {
            NumberLife = 3;
            TxtLife.text = "x" + NumberLife;
        }

        /// <summary>
        /// life is a signed change: UpdateLife(-1) at 1 life gives 0 and kills the player, and any
        /// later call while at or below 0 calls Death again.
        /// </summary>
        public void UpdateLife(int life)
        {
            NumberLife += life;
            TxtLife.text = "x" + NumberLife;
            if (NumberLife <= 0)
            {
                PlatformGameManager.Instance.Player.Death();
            }
        }
    }
}
