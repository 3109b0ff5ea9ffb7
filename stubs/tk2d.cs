// Stand-in for 2D Toolkit: the text mesh, sprite, sprite animator and button the scripts use. A text,
// sprite or animation set going is printed with its object's name. Not 2D Toolkit's code.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    /// <summary>Only printed: nothing reads it back.</summary>
    public string text
    {
        set { Host.Print(name + " text: " + value); }
    }
}

public class tk2dSprite : MonoBehaviour
{
    public void SetSprite(string spriteName)
    {
        Host.Print(name + " sprite: " + spriteName);
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play()
    {
        Host.Print(name + " animation plays");
    }

    public void StopAndResetFrame()
    {
        Host.Print(name + " animation stops");
    }
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonDownEvent;

    /// <summary>The click reaches the button as the message OnClick.</summary>
    void OnClick()
    {
        if (ButtonDownEvent != null)
        {
            ButtonDownEvent(this);
        }
    }
}
