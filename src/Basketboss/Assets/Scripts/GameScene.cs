/*
 * Quits the application when Escape is pressed; Application.Quit has no effect in the Editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameScene : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
		{
            Application.Quit();
		}
    }
}
