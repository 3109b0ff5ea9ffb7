/*
 * Tracks the player's bullet count and shows it on a text mesh as "x" plus the number. AddBullet
 * raises the count and UpdateNumberBullet spends one, and ActiveGun reports whether any are left.
 */
using UnityEngine;
using Rooster;

namespace Platform
{
    public class BulletManager : SingletonGame<BulletManager>
    {
        public int NumberBullet { get; set; }
        public tk2dTextMesh TxtNumberBullet;

        void Start()
        {
            NumberBullet = 0;
            TxtNumberBullet.text = "x" + NumberBullet;
        }

        public void UpdateNumberBullet()
        {
            // At zero the count stays at 0 and the label reads "0" with no x; ActiveGun is false
            // then.
            if (NumberBullet <= 0)
            {
                TxtNumberBullet.text = "0";
                return;
            }
            NumberBullet--;
            TxtNumberBullet.text = "x" + NumberBullet;
        }

        public void AddBullet(int number)
        {
            NumberBullet += number;
            TxtNumberBullet.text = "x" + NumberBullet;
        }

        public bool ActiveGun
        {
            get { return NumberBullet > 0; }
        }
    }
}
