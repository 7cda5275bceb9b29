/*
 * Each frame, places this object at the world point of a UI element, shifted back by resta.
 */
using UnityEngine;

public class FollowUI : MonoBehaviour
{
    public RectTransform ui; 
    public Vector3 resta;

    void Update()
    {
        transform.position = Camera.main.ScreenToWorldPoint(ui.transform.position);
        transform.position -= resta;
    }
}
