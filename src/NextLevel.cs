/*
 * Loads the scene at build index LevelNumber when NextScene is called.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour
{
    public int LevelNumber = 1;
    public void NextScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(LevelNumber);
    }
}
