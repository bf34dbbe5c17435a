using UnityEngine;

/// <summary>
/// Restart controller for the "Dynamic Text Demo" demo. Adds functionality to the Reload button.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
    /// <summary>
    /// Reloads the starting level on tap.
    /// </summary>
    private void Reload()
    {
        // Reload the currently running level.
        Application.LoadLevel(Application.loadedLevel);
    }
}
