// Stand-in for the Corgi Engine character classes the scripts use (global namespace, as they use
// them); what the character is told to do is printed. Not the Corgi Engine's code.
using UnityEngine;

/// <summary>Kept across scene loads, as the project's own Rooster.Singleton.</summary>
public class PersistentSingleton<T> : Rooster.Singleton<T> where T : MonoBehaviour
{
}

public class GameManager : PersistentSingleton<GameManager>
{
    public CharacterBehavior Player;
}

public class InputManager : PersistentSingleton<InputManager>
{
    public void JumpDown()
    {
        Host.Print("InputManager: JumpDown");
    }
}

public class CharacterBehavior : MonoBehaviour
{
    /// <summary>As the engine's level manager would, the character becomes the game's player.</summary>
    void Start()
    {
        GameManager.Instance.Player = this;
    }

    public void Enable()
    {
        Host.Print(name + ": Enable");
    }

    public void Disable()
    {
        Host.Print(name + ": Disable");
    }
}

public class CharacterJetpack : MonoBehaviour
{
    public void ResetJetpack()
    {
        Host.Print(name + ": ResetJetpack");
    }
}

public class CorgiController : MonoBehaviour
{
}

public class JetpackBar : MonoBehaviour
{
}
