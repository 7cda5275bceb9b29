/*
 * A scene component exposing one public, parameterless looseGame method.
 */
using UnityEngine;

public class ManagerJuego : MonoBehaviour
{
    public void looseGame()
    {
        
    }
}
