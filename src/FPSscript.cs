/*
 * Shows a frames-per-second counter that refreshes about once a second, and offers a Restart that
 * reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FPSscript : MonoBehaviour
{
    public Text fpsText;
    float fpsUpdateTime;
    int frames;
    // Update is called once per frame
    void Update ()
    {
        // The timer is clamped at 0 so the equality test below can be met; the frame on which it
        // is met is not counted.
        fpsUpdateTime = Mathf.Max(0, fpsUpdateTime - Time.deltaTime);

        if (fpsUpdateTime == 0)
        {
            fpsText.text = "FPS: " + frames;
            fpsUpdateTime = 1;
            frames = 0;
        }
        else
        {
            frames++;
        }
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // Restores normal time speed along with the reload.
        Time.timeScale = 1;
    }
}
