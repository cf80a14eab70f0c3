using UnityEngine;

public class PlayMiniGame : MonoBehaviour
{
    public void ActivateMiniGame(string sceneName)
    {
        // Loads synchronously. The scene name must be in the build settings.
        Application.LoadLevel(sceneName);
    }
}
