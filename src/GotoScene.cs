/*
 * Button handlers for scene changes: loading a scene by name, reloading the current scene,
 * advancing the saved level and opening the rating link.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GotoScene : MonoBehaviour
{

    Constants cons = new Constants();
    public void LoadTheScene(string _scene)
    {
        Time.timeScale = 1f; // continue game
        SoundManager.instance.soundTouch();   
        SceneManager.LoadScene(_scene);
    }

    public void resetScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        SoundManager.instance.soundTouch();
    }

    public void nextLevel()
    {
        // Saves the level after GameManager's current one, then reloads the active scene.
        PlayerPrefs.SetInt("currentlevel", GameManager.instance.currentLevel + 1);
        resetScene();
    }

    public void Rate()
    {
        Application.OpenURL(cons.RateUrl);
    }
}
