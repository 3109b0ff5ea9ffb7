/*
 * Mirrors a trap by negating one axis of its local scale, which also flips its children; calling
 * the same method twice restores the original orientation.
 */
using UnityEngine;

namespace Platform
{
    public class TrapItem : MonoBehaviour
    {

        public void FlipFaceX()
        {
            Vector3 tempScale = transform.localScale;
            tempScale.x *= -1;
            transform.localScale = tempScale;
        }

        public void FlipFaceY()
        {
            Vector3 tempScale = transform.localScale;
            tempScale.y *= -1;
            transform.localScale = tempScale;
        }
    }
}
