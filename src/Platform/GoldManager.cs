/*
 * Counts collected gold, starting from zero, and shows it as "x" plus the count; each AddGold call
 * adds exactly one.
 */
using UnityEngine;
using Rooster;

namespace Platform
{
    public class GoldManager : SingletonGame<GoldManager>
    {
        public int NumberGold { get; set; }
        public tk2dTextMesh TxtGold;

        void Start()
        {
            TxtGold.text = "x0";
        }

        public void AddGold()
        {
            NumberGold++;
            TxtGold.text = "x" + NumberGold;
        }
    }
}
