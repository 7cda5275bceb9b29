/*
 * Every second, adds the efficiency of each character in the sibling Zona's slots to the progress
 * bar.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ZonaTrabajo : MonoBehaviour
{
    public Zona zona;
    public Stats[] inside;
    public int time;
    public ProgressBar bar;
    
    public void Start()
    {
        // The coroutine waits one second before it reads zona, so assigning zona on the next line
        // comes early enough.
        StartCoroutine(addProgress());
        zona = GetComponent<Zona>();
    }

    private IEnumerator addProgress()
    {
        yield return new WaitForSecondsRealtime(1);
        time += 1;

        inside = zona.Inside;

        foreach(Stats personaje in inside)
        {
            if(personaje != null)
                bar.progress += personaje.eficacia;
        }

        StartCoroutine(addProgress());

    }
}
