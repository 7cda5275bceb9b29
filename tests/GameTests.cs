using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the stand-in engine is static, so the tests run one after another.
public class GameTests
{
    ProgressBar bar;

    public GameTests()
    {
        Program.Register();
        SceneManager.LoadScene("juego");
        Engine.Frame(0);
        bar = Program.bar;
    }

    [Fact]
    public void MenuTogglesPanelsLoadsScenesAndQuits()
    {
        SceneManager.LoadScene("menu");
        var m = Program.menu;
        m.showInstrucciones();
        Assert.True(m.instructions.activeSelf);
        Assert.False(m.MainMenu.activeSelf);
        m.getback();
        Assert.False(m.instructions.activeSelf);
        Assert.True(m.MainMenu.activeSelf);
        // A scene not in the build is refused, so the menu objects stay.
        m.irEscena("nada");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.Contains(m.gameObject, Engine.objects);
        m.irEscena("juego");
        Assert.Equal("juego", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain(m.gameObject, Engine.objects);
        m.Salir();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void VideoEndBringsBackMenu()
    {
        SceneManager.LoadScene("final");
        // 3.75 s is fifteen quarter-second frames, short of the clip's four seconds; the sixteenth
        // frame reaches it and brings the menu back.
        Program.Run(3.75f);
        Assert.Equal("final", SceneManager.GetActiveScene().name);
        Program.Run(0.25f);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FollowUIStandsAtWorldPointOfItsElementLessResta()
    {
        bar.confetti.SetActive(true);
        Engine.Frame(0);
        // (1176, 972) maps to world (2, 4) at 108 pixels a unit, and subtracting resta (0, 1)
        // gives (2, 3).
        Assert.Equal(new Vector3(2, 3), Program.follow.transform.position);
    }

    [Fact]
    public void StatsSetEficaciaByBandClampAndShowInBars()
    {
        var w = Program.workers[0];
        // estres and sueno are 100 each and hambre is sum less 200, so their total is sum; the
        // pairs test each side of 250, 200 and 100.
        foreach (var (sum, eficacia) in new[] { (251, 10f), (250, 6f), (200, 6f), (199, 3f), (100, 3f), (99, 1f) })
        {
            w.estres = 100;
            w.sueno = 100;
            w.hambre = sum - 200;
            Engine.Frame(0);
            Assert.Equal(eficacia, w.eficacia);
        }
        // Out-of-range values are clamped to 0..100 and copied to the bars.
        w.estres = 120;
        w.sueno = -5;
        w.hambre = 50;
        Engine.Frame(0);
        Assert.Equal((100, 0, 50), (w.estres, w.sueno, w.hambre));
        Assert.Equal((100f, 0f, 50f), (w.estresBar.value, w.suenoBar.value, w.hambreBar.value));
    }

    [Fact]
    public void DropOntoZoneMovesWorkerAndDropOutsideSnapsBack()
    {
        var w = Program.workers[0];
        var work = Program.zonas[2];
        // (1600, 500) lies in the Trabajar box, x 1300 to 1900 and y 240 to 840, so worker 0 takes
        // slot 0 there, at x 1450.
        Input.mousePosition = new Vector3(1600, 500);
        w.OnDrag(null);
        Assert.True(w.animator.bools["Grabbed"]);
        Assert.Equal(new Vector3(1600, 500), w.transform.position);
        w.OnEndDrag(null);
        Program.Run(0.5f);
        Assert.False(w.animator.bools["Grabbed"]);
        Assert.Same(w, work.Inside[0]);
        Assert.Null(Program.zonas[0].Inside[0]);
        Assert.Same(work, w.Last_Parent);
        Assert.Equal("Trabajar", w.animator.trigger);
        Assert.Equal(work.Lugares[0].position, w.transform.position);

        // (960, 1000) is above every zone box, so the worker returns to its Trabajar slot.
        Program.Drag(w, 960, 1000);
        Assert.Equal(work.Lugares[0].position, w.transform.position);
        Assert.Same(work, w.Last_Parent);
        Assert.Null(Program.zonas[1].Inside[0]);
    }

    [Fact]
    public void ZoneAddsSumaLessRestaEverySecond()
    {
        var w = Program.workers[0];
        var z = Program.zonas[0];
        // With Dormir's rates and these overrides, one second gives estres 53, sueno 53 and hambre
        // 51.
        z.restaSueno = z.sumaHambre = 2;
        w.estres = w.sueno = w.hambre = 50;
        Program.Run(1);
        Assert.Equal(50 + z.sumaEstres - z.restaEstres, w.estres);
        Assert.Equal(50 + z.sumaSueno - z.restaSueno, w.sueno);
        Assert.Equal(50 + z.sumaHambre - z.restaHambre, w.hambre);
    }

    [Fact]
    public void WorkZoneAddsEficaciaOfWorkersInside()
    {
        Program.Drag(Program.workers[0], 1600, 540);
        Program.Drag(Program.workers[1], 1600, 540);
        bar.progress = 0;
        Program.Run(1);
        Assert.Equal(20, bar.progress);
    }

    [Fact]
    public void CountdownShowsAndSwitchesMusicAt32()
    {
        bar.progress = 5;
        // A zero-length frame follows because Frame resumes coroutines after Update; the text
        // reads 33 after 147 s, so the countdown began at 180.
        Program.Run(147);
        Engine.Frame(0);
        Assert.Equal(("33", 5f), (bar.timeUi.text, bar.ProgressUI.value));
        Assert.True(bar.loop.isPlaying);
        Program.Run(1);
        Engine.Frame(0);
        Assert.Equal("32", bar.timeUi.text);
        Assert.False(bar.loop.isPlaying);
        Assert.True(bar.final_loop.isPlaying);
        double start = bar.final_loop.start;
        Program.Run(0.5f);
        // An unchanged start shows that Play was not called again during the next half second.
        Assert.Equal(start, bar.final_loop.start);
    }

    [Fact]
    public void WinAtMaxLessOneShowsConfettiThenPanelAndStopsCountdown()
    {
        bar.progress = bar.maxProgress - 2;
        Engine.Frame(0);
        Assert.False(bar.confetti.activeSelf);
        bar.progress = bar.maxProgress - 1;
        Engine.Frame(0);
        Assert.True(bar.confetti.activeSelf);
        Assert.Same(bar.clip_win, bar.shots.oneShot);
        // The win panel needs ten frames after the win, 2.5 seconds; once it shows, the time stays
        // put.
        Program.Run(2.25f);
        Assert.False(bar.UI_Win.activeSelf);
        Program.Run(0.25f);
        Assert.True(bar.UI_Win.activeSelf);
        int time = bar.time;
        Program.Run(5);
        Assert.Equal(time, bar.time);
        Assert.False(bar.UI_Loose.activeSelf);
    }

    [Fact]
    public void TimeRunningOutStartsRainThenLossPanel()
    {
        // 180 s runs the clock down to 0; the loss panel and its clip follow three seconds later.
        Program.Run(180);
        Assert.Equal(0, bar.time);
        Assert.True(bar.rain.activeSelf && bar.post_pro.activeSelf);
        Assert.False(bar.post_pro_cerrar.activeSelf);
        Program.Run(2.75f);
        Assert.False(bar.UI_Loose.activeSelf);
        Program.Run(0.25f);
        Assert.Same(bar.clip_loose, bar.shots.oneShot);
        Assert.True(bar.UI_Loose.activeSelf);
    }
}
