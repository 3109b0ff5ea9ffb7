/*
 * Keeps the last saved respawn position and moves the player there: Action disables the player,
 * teleports it, then re-enables it 0.1 seconds later in a coroutine.
 */
using UnityEngine;
using System.Collections;

namespace Platform
{
    public class CheckPointManager : Rooster.SingletonGame<CheckPointManager>
    {
        /// <summary>
        /// Until SaveCheckPoint is called this stays Vector3.zero, so Action sends the player to
        /// the world origin.
        /// </summary>
        private Vector3 _checkPointTrans;

        public void SaveCheckPoint(Vector3 checkPointTrans)
        {
            _checkPointTrans = checkPointTrans;
        }

        public void Action()
        {
            GameManager.Instance.Player.Disable();
            GameManager.Instance.Player.transform.position = _checkPointTrans;
            StartCoroutine("Enable");
        }

        IEnumerator Enable()
        {
            yield return new WaitForSeconds(0.1f);
            GameManager.Instance.Player.Enable();
        }
    }

}
