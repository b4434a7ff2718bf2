// The scenes a Unity build would hold, built in code (see DESIGN.md "Scenes").
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    /// <summary>Registers each scene's builder under the name the code loads it by.</summary>
    public static void Register()
    {
    }
}
