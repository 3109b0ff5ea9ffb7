/*
 * Counts collected keys against the number of key items present when the scene starts and shows
 * "collected / total"; IsFinish is true once the two are equal.
 */
using UnityEngine;
using Rooster;
using System.Linq;

namespace Platform
{
    public class KeyManager : SingletonGame<KeyManager>
    {

        public int NumberKey { get; set; }
        public tk2dTextMesh TxtKey;
        int maxKey;

        void Start()
        {
            // Every object tagged ItemGame must carry ItemGame, or this throws; with no keys,
            // maxKey is 0 and IsFinish is true from the start.
            maxKey = GameObject.FindGameObjectsWithTag(Tags.Item).Where(d => d.GetComponent<ItemGame>().itemType == ItemGame.ItemType.Key).ToList().Count;

            TxtKey.text = "0 / " + maxKey;
        }

        public void AddKey()
        {
            NumberKey++;
            TxtKey.text = NumberKey + " / " + maxKey;
        }

        public bool IsFinish()
        {
            return NumberKey == maxKey;
        }
    }
}
