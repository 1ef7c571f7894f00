/*
 * Once Setup activates it, listens for keys: Return loads the title scene, R reloads the game
 * scene and sets Time.timeScale back to 1, and Escape quits. Scene names are set in the inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameOverScreen : MonoBehaviour
{
    public string gameScene;
    public string titleScene;

    public void Setup()
    {
        gameObject.SetActive(true);
    }

    public void Update()
    {

        if (Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene(titleScene);
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(gameScene);
            Time.timeScale = 1;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
		{
            Application.Quit();
		}

    }
}
