using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the gameplay result and pause screens.
/// </summary>
public class BaseUI : MonoBehaviour
{
    public void Home()
    {
        SceneManager.LoadSceneAsync("MainMenuScene");
    }
}
