/*
 * Shows a hint panel with the given text; the panel stays open until Hide is called.
 */
using UnityEngine;
using Rooster;

namespace Platform
{
    public class HelperManager : SingletonGame<HelperManager> 
    {
        public tk2dTextMesh txtMessage;
        public Transform panel;

        public void Show(string txt)
        {
            panel.gameObject.SetActive(true);
            txtMessage.text = txt;
        }

        public void Hide()
        {
            panel.gameObject.SetActive(false);
        }
    }
}
