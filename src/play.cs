using UnityEngine;
using UnityEngine.SceneManagement;

public class play: MonoBehaviour
{
    //--------------------------
    //crear el juego en build

    public GameObject instructions;
    public GameObject MainMenu;

    /// <summary>
    /// The scene name must be one that is included in the build.
    /// </summary>
    public void irEscena( string scene)
    {
        SceneManager.LoadScene(scene);
    }

    public void Salir()
    {
        // Has no effect inside the editor.
        Application.Quit(); // Esto cerrará el juego cuando se ejecute la aplicación construida
    }


    //--------------------------
    //Cambio de imagenes para las instrucciones
    public void showInstrucciones()
    {
        // Instructions and main menu are toggled as a pair, so only one shows at a time.
        instructions.SetActive(true);
        MainMenu.SetActive(false);
    }

    public void getback()
    {
        instructions.SetActive(false);
        MainMenu.SetActive(true);
    }

}
