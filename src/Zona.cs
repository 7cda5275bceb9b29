/*
 * A placement zone that holds characters in numbered slots and changes their stats once per
 * second. When a released character (deja set) overlaps its trigger, the zone snaps it to
 * Lugares[num], stores it in Inside[num] and becomes its parent. It also plays the animation named
 * by place. Every second, danoSuma applies the suma and resta amounts to each occupant.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Zona : MonoBehaviour
{
    //---------------------------------------------------
    //Personajes que estan dentro de la zona
    public string place = "";
    public Stats[] Inside;
    public RectTransform[] Lugares;
    public Zona[] Demas;


    [Header("Sumas:")]
    public int sumaSueno;
    public int sumaEstres;
    public int sumaHambre;
    
    [Header("Resta:")]
    public int restaSueno;
    public int restaEstres;
    public int restaHambre;
    public int time;

    public void Start()
    {
        StartCoroutine(RestaSuma());
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.GetComponent<Stats>() != null && other.GetComponent<Stats>().deja)
        {
            //Actualizar
            other.GetComponent<RectTransform>().anchoredPosition = Lugares[other.GetComponent<Stats>().num].anchoredPosition;
            // Inside and Lugares must each have an entry at index num for every character that can
            // enter.
            Inside[other.GetComponent<Stats>().num] = other.GetComponent<Stats>();
            other.GetComponent<Stats>().Last_Parent = this;
            other.GetComponent<Stats>().Actual_Parent = this;
            other.GetComponent<Stats>().startAnimation(place);

            //Zonas demas que NO sean esta
            foreach (Zona zona in Demas)
            {
                // Emptying slot num in every zone listed in Demas keeps the character counted in
                // this zone alone.
                zona.Inside[other.GetComponent<Stats>().num] = null;
            }
        }
    }

    private IEnumerator RestaSuma()
    {
        yield return new WaitForSecondsRealtime(1);
        time += 1;
        danoSuma();
        StartCoroutine(RestaSuma());
    }

    //-----------------------------------------------------
    //Sumar o restar lo de siempre
    public void danoSuma()
    {
        foreach (Stats personaje in Inside)
        {
            if(personaje != null)
            {
                // The net change per tick is suma minus resta, so sumaEstres 5 and restaEstres 2
                // raise estres by 3.
                personaje.estres += sumaEstres;
                personaje.hambre += sumaHambre;
                personaje.sueno += sumaSueno;

                personaje.estres -= restaEstres;
                personaje.hambre -= restaHambre;
                personaje.sueno -= restaSueno;
            }
        }
    }
}
