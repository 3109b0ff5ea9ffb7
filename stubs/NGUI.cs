// Stand-in for NGUI: the label, sprite, grid and AddChild the scripts use; a text or sprite set is
// printed with its object's name. A click reaches an object as the message OnClick. Not NGUI's code.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    /// <summary>Only printed: nothing reads it back.</summary>
    public string text
    {
        set { Host.Print(name + " text: " + value); }
    }
}

public class UISprite : MonoBehaviour
{
    /// <summary>Only printed: nothing reads it back.</summary>
    public string spriteName
    {
        set { Host.Print(name + " sprite: " + value); }
    }
}

public class UIGrid : MonoBehaviour
{
    public int maxPerLine = 5;
    public float cellWidth = 200;
    public float cellHeight = 200;

    /// <summary>Lays the children out in rows of maxPerLine.</summary>
    public void Reposition()
    {
        for (int i = 0; i < transform.children.Count; i++)
        {
            transform.children[i].localPosition = new Vector3(i % maxPerLine * cellWidth, -(i / maxPerLine) * cellHeight, 0);
        }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}
