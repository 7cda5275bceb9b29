/*
 * Tracks one character's stress, sleep and hunger, clamps each to 0–100, turns their total into an
 * efficiency each frame and shows them on sliders. Dragging moves the character with the pointer.
 * On release, deja stays set for a quarter second so an overlapping Zona trigger can claim the
 * character. After that, the character snaps to slot num of Last_Parent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stats : MonoBehaviour, IDragHandler, IEndDragHandler
{
    //-----------------------------------------------
    //Datos
    public int estres = 100;
    public int sueno = 100;
    public int hambre = 100;
    public float eficacia = 7;

    //-----------------------------------------------
    //Variables para arrastrar
    public Zona Last_Parent;
    public Zona Actual_Parent;

    public Animator animator;

    public int num;
    public bool deja;

    public bool regreso;

    //------------------------------------------------
    //Barras
    public Slider estresBar;
    public Slider suenoBar;
    public Slider hambreBar;
    public void Update()
    {
        //Eficacia
        int t = estres + sueno + hambre;

        // The total before this frame's clamp picks the efficiency: 90+80+70=240 gives 6, above
        // 250 gives 10, below 100 gives 1.
        if (t > 250)
            eficacia = 10;
        else if (t >= 200 && t <= 250)
            eficacia = 6;
        else if (t >= 100 && t < 200)
            eficacia = 3;
        else if (t < 100)
            eficacia = 1;

        //Limitar
        estres = Mathf.Clamp(estres, 0, 100);
        hambre = Mathf.Clamp(hambre, 0, 100);
        sueno = Mathf.Clamp(sueno, 0, 100);

        //Barra
        estresBar.value = estres;
        suenoBar.value = sueno;
        hambreBar.value = hambre;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
        animator.SetBool("Grabbed", true);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        
        animator.SetBool("Grabbed", false);


        StartCoroutine(dragEnd());

    }

    private IEnumerator dragEnd()
    {
        deja = true;

        yield return new WaitForSecondsRealtime(0.25f);

        // If a zone claimed the character during the wait, Last_Parent already points to it.
        // Otherwise the character returns to its previous zone's slot.
        GetComponent<RectTransform>().anchoredPosition = Last_Parent.Lugares[num].anchoredPosition;
        deja = false;
    }

    public void startAnimation(string trigger)
    {
        animator.SetTrigger(trigger);

    }

}
