/*
 * LoadPrefab instantiates a Resources prefab, names the copy after the last slash-separated part
 * of the path, for example "ui/popup" gives "popup", optionally keeps it across scene loads, then
 * sets its active state.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Platform
{
    public class Utils
    {
        public static GameObject LoadPrefab(string path, bool setActive, bool dontDestroyOnLoad)
        {
            GameObject nObject = (GameObject) GameObject.Instantiate(Resources.Load(path));

            string[] str = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            nObject.name = str[str.Length - 1];

            if (dontDestroyOnLoad)
            {
                Object.DontDestroyOnLoad(nObject);
            }

            nObject.SetActive(setActive);
            return nObject;
        }
    }

}
