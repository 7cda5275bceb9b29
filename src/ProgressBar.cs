using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public float progress;
    public float maxProgress = 1000;
    public TextMeshProUGUI timeUi;
    public int time = 180; // Tiempo actual en segundos
    public int maximo = 180; // Tiempo máximo en segundos
    public Slider ProgressUI; // Slider que representa la barra de progreso

    public GameObject confetti;
    public GameObject UI_Win;

    public GameObject rain;
    public GameObject post_pro;
    public GameObject post_pro_cerrar;
    public GameObject UI_Loose;

    public bool win;

    public AudioClip clip_win;
    public AudioClip clip_loose;
    public AudioSource loop;
    public AudioClip clip_LastMoments;
    public AudioSource shots;
    public AudioSource final_loop;
    public void Start()
    {
        StartCoroutine(RestaSuma());
    }
    public void Update()
    {
        //Limitar
        progress = Mathf.Clamp(progress, 0, maxProgress);
        timeUi.text = "" + time;
        //Progreso
        ProgressUI.value = progress;


        // The win check fires one unit early, at maxProgress - 1 (999 of 1000), and the win flag
        // makes it start afterWin only once; once time has run out (a loss) it no longer fires.
        if (progress >= maxProgress-1 && !win && time > 0)
        {
            win = true;
            StartCoroutine(afterWin());
        }
        // The switch to the final loop happens with 32 seconds left, once: a playing final loop is
        // not restarted.
        if (time == 32 && !final_loop.isPlaying)
        {
            loop.Stop();
            final_loop.Play();
        }
    }

    /// <summary>
    /// Ticks once per real second by restarting itself, so it keeps running while the time scale is
    /// zero. Once time reaches 0 or the game is won, it stops rescheduling.
    /// </summary>
    private System.Collections.IEnumerator RestaSuma()
    {
        yield return new WaitForSecondsRealtime(1);
        time -= 1;
        if (time <= 0 || win)
        {
            final_loop.Stop();
            

            // A win only stops the music; the loss sequence starts only when the countdown runs
            // out without a win.
            if (!win)
                StartCoroutine(afterLoose());

                
        }
        else
        {
            StartCoroutine(RestaSuma());
        }
    }

    private System.Collections.IEnumerator afterWin()
    {
        confetti.SetActive(true);
        shots.PlayOneShot(clip_win);

        yield return new WaitForSecondsRealtime(2.5f);
        UI_Win.SetActive(true);
    }

    /// <summary>
    /// Rain and post-processing start at once; the loss sound and panel follow 3 seconds later.
    /// </summary>
    private System.Collections.IEnumerator afterLoose()
    {
        rain.SetActive(true);
        post_pro.SetActive(true);
        post_pro_cerrar.SetActive(false);

        yield return new WaitForSecondsRealtime(3);
        shots.PlayOneShot(clip_loose);
        UI_Loose.SetActive(true);

    }

}
