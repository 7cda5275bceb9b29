/*
 * Loads the menu scene once the assigned VideoPlayer reports being paused, checked every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class final : MonoBehaviour
{
    public VideoPlayer player; 

    private void Start()
    {
        GetComponent<VideoPlayer>();
    }

    private void Update()
    {

        if (player.isPaused)
        {
            SceneManager.LoadScene("menu");
        }    
    }

    
}
