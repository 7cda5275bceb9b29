// The start: does the host's part, what the Unity editor and player would. It registers the
// game's scenes, built from the real scripts, and plays as a person would with the mouse.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Program
{
    /// <summary>
    /// menu holds the play script of the menu scene and buttons the one built in the juego scene;
    /// these fields keep pointing at their objects after a later LoadScene clears Engine.objects,
    /// so Main can still call menu.Salir at the end.
    /// </summary>
    public static play menu, buttons;
    public static ProgressBar bar;
    public static FollowUI follow;
    public static Zona[] zonas;
    public static Stats[] workers;

    /// <summary>
    /// Every GameObject is made with a RectTransform, so GetComponent finds it; x and y are screen
    /// pixels, and the camera at the origin maps (960, 540) to world zero.
    /// </summary>
    static RectTransform At(float x, float y)
    {
        var t = new GameObject().GetComponent<RectTransform>();
        t.position = new Vector3(x, y);
        return t;
    }

    static T New<T>(float x = 0, float y = 0) where T : Component, new() => At(x, y).gameObject.AddComponent<T>();

    static GameObject Panel(bool shown)
    {
        var o = new GameObject();
        o.SetActive(shown);
        return o;
    }

    /// <summary>
    /// LoadScene clears all objects and waits, then runs the builder kept under the name, so each
    /// load rebuilds its scene from nothing.
    /// </summary>
    public static void Register()
    {
        SceneManager.build["menu"] = Menu;
        SceneManager.build["juego"] = Juego;
        SceneManager.build["final"] = Final;
    }

    static void Menu()
    {
        menu = New<play>();
        menu.instructions = Panel(false);
        menu.MainMenu = Panel(true);
    }

    /// <summary>
    /// The clip lasts four seconds of the engine's clock, so the video counts as paused sixteen
    /// quarter-second frames after the scene loads.
    /// </summary>
    static void Final()
    {
        var closing = New<final>();
        closing.player = New<VideoPlayer>();
        closing.player.length = 4;
    }

    /// <summary>
    /// The slider at (1176, 972) maps to world (2, 4) at 108 pixels a unit; with resta (0, 1) the
    /// tests expect the confetti at (2, 3).
    /// </summary>
    static void Juego()
    {
        New<Camera>();
        bar = New<ProgressBar>();
        bar.timeUi = New<TextMeshProUGUI>();
        bar.ProgressUI = New<Slider>(1176, 972);
        bar.confetti = Panel(false);
        bar.UI_Win = Panel(false);
        bar.rain = Panel(false);
        bar.post_pro = Panel(false);
        bar.post_pro_cerrar = Panel(true);
        bar.UI_Loose = Panel(false);
        bar.clip_win = new AudioClip { name = "win" };
        bar.clip_loose = new AudioClip { name = "loose" };
        bar.loop = New<AudioSource>();
        bar.loop.Play();
        bar.shots = New<AudioSource>();
        bar.final_loop = New<AudioSource>();
        follow = bar.confetti.AddComponent<FollowUI>();
        follow.ui = bar.ProgressUI.transform;
        follow.resta = new Vector3(0, 1);
        buttons = New<play>();

        // Zones are centred at x 320, 960 and 1600, and their 600-pixel boxes cover x 20 to 620,
        // 660 to 1260 and 1300 to 1900 with y 240 to 840, so a drop at (960, 1000) lands in none.
        zonas = new[] { "Dormir", "Comer", "Trabajar" }.Select((place, i) => Zone(place, 320 + 640 * i)).ToArray();
        foreach (var z in zonas)
            z.Demas = zonas.Where(o => o != z).ToArray();
        zonas[0].sumaSueno = 5;
        zonas[0].sumaEstres = 3;
        zonas[0].restaHambre = 1;
        zonas[1].sumaHambre = 5;
        zonas[1].restaSueno = 1;
        zonas[2].restaEstres = 2;
        zonas[2].restaSueno = 1;
        zonas[2].restaHambre = 1;
        zonas[2].gameObject.AddComponent<ZonaTrabajo>().bar = bar;
        // Workers come after the zones because each one is placed in a slot of zonas[0].
        workers = Enumerable.Range(0, 3).Select(Worker).ToArray();
    }

    // A zone with a box collider and a slot per worker inside its box.
    static Zona Zone(string place, float x)
    {
        var z = New<Zona>(x, 540);
        z.place = place;
        z.gameObject.AddComponent<Collider2D>().size = new Vector2(600, 600);
        z.Lugares = new[] { At(x - 150, 540), At(x, 540), At(x + 150, 540) };
        z.Inside = new Stats[3];
        return z;
    }

    static Stats Worker(int num)
    {
        var w = New<Stats>();
        w.num = num;
        w.gameObject.AddComponent<Collider2D>();
        w.animator = w.gameObject.AddComponent<Animator>();
        w.estresBar = New<Slider>();
        w.suenoBar = New<Slider>();
        w.hambreBar = New<Slider>();
        // Worker num takes slot num of Dormir, at x 170, 320 or 470, and that zone's Inside entry,
        // so num must be 0 to 2.
        w.transform.position = zonas[0].Lugares[num].position;
        zonas[0].Inside[num] = w;
        w.Last_Parent = w.Actual_Parent = zonas[0];
        return w;
    }

    // Frames of a quarter of a second.
    public static void Run(float seconds)
    {
        // The loop rounds up to whole frames: 1 second gives four frames, 0.3 gives two, and zero
        // or less gives none.
        for (; seconds > 0; seconds -= 0.25f)
            Engine.Frame(0.25f);
    }

    // The mouse drags the worker to (x, y) and lets it go.
    public static void Drag(Stats w, float x, float y)
    {
        // The tests show the worker following this mouse position; the event data is null, and two
        // frames run after the release before the caller reads the result.
        Input.mousePosition = new Vector3(x, y);
        w.OnDrag(null);
        w.OnEndDrag(null);
        Run(0.5f);
    }

    static void Main()
    {
        Register();
        SceneManager.LoadScene("menu");
        Run(1);
        void Panels(string when) =>
            Console.WriteLine($"{when}: instructions shown {menu.instructions.activeSelf}, main menu shown {menu.MainMenu.activeSelf}");
        menu.showInstrucciones();
        Panels("menu");
        menu.getback();
        Panels("back");
        menu.irEscena("juego");
        Console.WriteLine("play pressed: scene " + SceneManager.GetActiveScene().name);
        Run(1);
        Drag(workers[0], 960, 1000);
        Console.WriteLine($"worker 0 dropped outside every zone: back at x {workers[0].transform.position.x} in {workers[0].Last_Parent.place}");
        foreach (var w in workers)
            Drag(w, 1600, 540);
        // Each step plays ten seconds until the win or loss panel shows; at step 3 worker 2 goes
        // to Dormir at (320, 540), and at step 6 back to Trabajar.
        for (int step = 1; !bar.UI_Win.activeSelf && !bar.UI_Loose.activeSelf; step++)
        {
            if (step == 3)
                Drag(workers[2], 320, 540);
            if (step == 6)
                Drag(workers[2], 1600, 540);
            Run(10);
            Console.WriteLine($"time left {bar.time} s, progress {bar.progress} of {bar.maxProgress}");
            foreach (var w in workers)
                Console.WriteLine($"  worker {w.num} in {w.Last_Parent.place}: estres {w.estres}, sueno {w.sueno}, hambre {w.hambre}, eficacia {w.eficacia}");
        }
        bool won = bar.UI_Win.activeSelf;
        Console.WriteLine($"the end: the {(won ? "win" : "loss")} panel shows, clip '{bar.shots.oneShot.name}' played");
        if (won)
        {
            buttons.irEscena("final");
            // The closing scene stays active until something loads another scene, checked once a
            // second.
            while (SceneManager.GetActiveScene().name == "final")
                Run(1);
            Console.WriteLine($"the closing video ended: scene {SceneManager.GetActiveScene().name}");
        }
        menu.Salir();
        if (Application.hasQuit)
            Console.WriteLine("quit");
    }
}
