using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

// -----------------------------------------------
// + Sistema de Reinicio del nivel ACTUAL +
//
//Este sistema reinica el nivel actual por Inout

[RequireComponent(typeof(GUITexture))]
public class ForcedReset : MonoBehaviour
{
    private void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("ResetObject"))
        {
            // Reloads the scene at index 0 among the loaded scenes, which is not necessarily the
            // active scene when several are loaded additively.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
