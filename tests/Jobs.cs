/*
 * Plays the game through Program.Start and Program.Run as a player would. Each test checks the
 * printed screen text, saved PlayerPrefs and objects found by name. The constructor clears the
 * saved prefs and makes ads count as watched before every test. Play restarts at the garage; Then
 * continues from wherever the last command left off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs, played through the host's commands from clean PlayerPrefs, one at a time.
public class Jobs {

    /// <summary>
    /// xUnit builds a fresh instance for each fact, so this reset runs before every test.
    /// </summary>
    public Jobs()
    {
        PlayerPrefs.DeleteAll();
        Ads.Instance.watched = true;
    }

    /// <summary>
    /// Only the last command's screen is kept; with no commands the result is the empty string.
    /// </summary>
    static string Then(params string[] commands) => commands.Aggregate("", (screen, command) => Program.Run(command));

    static string Play(params string[] commands)
    {
        Program.Start();
        return Then(commands);
    }

    /// <summary>
    /// One second lets the level load. Driving onto cargo1 and staying 3.1 seconds then passes the
    /// three seconds the hook test needs.
    /// </summary>
    static string Hooked(params string[] more) => Play(new[] { "click play", "wait 1", "drive cargo1", "wait 3.1" }.Concat(more).ToArray());

    /// <summary>
    /// GameObject.Find skips inactive objects, so both helpers throw if the object is hidden.
    /// </summary>
    static float Scale(string name) => GameObject.Find(name).transform.localScale.x;

    static float Heading() => GameObject.Find("arrow").transform.rotation.eulerAngles.y;

    [Fact]
    public void GarageShowsSavedMoneyAndStats()
    {
        PlayerPrefs.SetInt("money", 120);
        PlayerPrefs.SetInt("speed", 3);
        // Three of ten speed points print as 3/10 and fill the bar to 0.3.
        Assert.Contains("money=\"120\" speedStat=\"3/10\" powerStat=\"0/10\"", Program.Start());
        Assert.Equal(0.3, GameObject.Find("speedBar").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void UpgradeCostsFiftyAndTheCapHidesTheButton()
    {
        PlayerPrefs.SetInt("money", 100);
        PlayerPrefs.SetInt("power", 9);
        // With 100 money and power at 9, one upgrade costs 50. The stat then reaches the cap of 10
        // and its button is no longer listed.
        var screen = Play("click power");
        Assert.Contains("money=\"50\" speedStat=\"0/10\" powerStat=\"10/10\"", screen);
        Assert.DoesNotContain("[power]", screen);
        Assert.Equal(10, PlayerPrefs.GetInt("power"));
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void ShortOfMoneyAWatchedAdUpgrades()
    {
        Ads.Instance.watched = false;
        Assert.Contains("controlStat=\"0/10\"", Play("click control", "click watch"));
        Ads.Instance.watched = true;
        var screen = Then("click watch");
        Assert.Contains("money=\"0\" speedStat=\"0/10\" powerStat=\"0/10\" controlStat=\"1/10\"", screen);
        Assert.DoesNotContain("[watch]", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("control"));
    }

    [Fact]
    public void PlayLoadsTheLevelOnce()
    {
        // The loading text gains dots as time passes. A second click while loading must not
        // restart it, so it still shows one dot.
        Assert.Contains("loading=\"Loading\"", Play("click play"));
        Assert.Contains("loading=\"Loading.\"", Then("wait 0.2"));
        Assert.Contains("loading=\"Loading.\"", Then("click play"));
        Assert.StartsWith("main:", Then("wait 0.5"));
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void InfoPanelShowsTheTrailer()
    {
        var screen = Play("click play", "wait 1", "drive cargo2");
        Assert.Contains("city=\"Destination: Woodward\" reward=\"Reward: 150\" cargo=\"Cargo: Timber\" [close]", screen);
        Assert.DoesNotContain("Destination", Then("click close"));
    }

    [Fact]
    public void HookAfterThreeSecondsInTheZone()
    {
        // Leaving for the road between two 2-second stays resets the count, so no hook happens
        // yet. The extra 1.1 seconds makes 3.1 in a row.
        Assert.Contains("camera 10/6", Play("click play", "wait 1", "drive cargo1", "wait 2", "drive road", "drive cargo1", "wait 2"));
        var screen = Then("wait 1.1");
        // Once hooked, the timer, unhook button and arrow are expected to show and the camera
        // pulls back to 20/7. Cargo points hide while drop zones appear.
        Assert.Matches("time=.*\\[unhook\\].*\\narrow .*\\ncamera 20/7", screen);
        Assert.Null(GameObject.Find("cargo2"));
        Assert.NotNull(GameObject.Find("drop2"));
        Assert.Same(GameObject.Find("truck").GetComponent<Rigidbody>(), GameObject.Find("trailer1").GetComponent<ConfigurableJoint>().connectedBody);
    }

    [Fact]
    public void ArrowTurnsTowardTheCity()
    {
        Hooked();
        float first = Heading();
        Then("wait 1");
        // The truck sits at trailer1's spot (-20, 0, 20), and city2 at (500, 0, 0) lies at about
        // 92 degrees from there. The heading is expected to start partway and settle near it.
        Assert.InRange(first, 1, 80);
        Assert.InRange(Heading(), 85, 95);
    }

    [Fact]
    public void CountdownShowsMinutesAndSeconds()
    {
        // Trailer1 allows 90 seconds, so the clock reads 01:29 just after hooking and 00:59 thirty
        // seconds later.
        Assert.Contains("time=\"01:29\"", Hooked());
        Assert.Contains("time=\"00:59\"", Then("wait 30"));
    }

    [Fact]
    public void DropZoneAsksToUnhookAfterTwoSeconds()
    {
        // The prompt is expected after two seconds in the drop zone, starting at alpha 0, and gone
        // 4.5 seconds later. Unhooking on the road must not win.
        Assert.DoesNotContain("message", Hooked("drive drop2", "wait 1"));
        Assert.Contains("message=\"Unhook Cargo!\" a=0", Then("wait 1.1"));
        Assert.DoesNotContain("message", Then("wait 4.5"));
        Assert.DoesNotContain("win:", Then("drive road", "click unhook"));
    }

    [Fact]
    public void DeliveryPaysAndRemovesTheTrailer()
    {
        var screen = Hooked("drive drop2", "wait 2.5", "click unhook");
        // Trailer1 pays 100 and the win canvas shows +100. The camera returns to 10/6 and the
        // money panel is left scaled.
        Assert.Matches("money=\"100\".*\\nwin: money=\"\\+100\" \\[garage\\]\\ncamera 10/6", screen);
        Assert.NotEqual(1, Scale("moneyPanel"));
        Assert.Equal(100, PlayerPrefs.GetInt("money"));
        Assert.Null(GameObject.Find("trailer1"));
        Then("wait 1.1");
        // The delivered trailer is saved under its index, 0, not its name trailer1.
        Assert.Equal(1, PlayerPrefs.GetInt("trailer0"));
        Assert.Null(GameObject.Find("cargo2"));
        Then("wait 4");
        Assert.NotNull(GameObject.Find("cargo2"));
    }

    [Fact]
    public void DroppedTrailerKeepsItsTime()
    {
        // Dropping on the road frees the joint. Rehooking later resumes from the time left, 90
        // minus about 11 seconds, shown as 01:19.
        Hooked("wait 10", "drive road", "click unhook");
        Assert.Null(GameObject.Find("trailer1").GetComponent<ConfigurableJoint>().connectedBody);
        Assert.Contains("time=\"01:19\"", Then("wait 5", "drive cargo1", "wait 3.1"));
    }

    [Fact]
    public void TimeOutLosesTheTrailer()
    {
        // Trailer3 allows 60 seconds, so 62 seconds in the drop zone without unhooking loses it.
        // Its index, 2, is saved as gone.
        Assert.Contains("lose: lost=", Play("click play", "wait 1", "drive cargo3", "wait 3.1", "drive drop1", "wait 62"));
        Assert.Null(GameObject.Find("trailer3"));
        Assert.Equal(1, PlayerPrefs.GetInt("trailer2"));
        Assert.DoesNotContain("win:", Then("wait 5", "drive cargo1", "wait 3.1", "drive road", "click unhook"));
    }

    [Fact]
    public void GoneTrailersStayHiddenUntilReset()
    {
        // Index 1 marks trailer2 as gone. Reset in the pause menu clears prefs, so the next game
        // shows it again.
        PlayerPrefs.SetInt("trailer1", 1);
        Play("click play", "wait 1");
        Assert.Null(GameObject.Find("trailer2"));
        Assert.NotNull(GameObject.Find("trailer1"));
        Then("click pause", "click reset", "click garage", "click play", "wait 1");
        Assert.NotNull(GameObject.Find("trailer2"));
    }

    [Fact]
    public void AdPaysOnlyWhenWatched()
    {
        Ads.Instance.watched = false;
        Assert.Contains("money=\"0\"", Play("click play", "wait 1", "click ad"));
        Ads.Instance.watched = true;
        Assert.Contains("money=\"100\"", Then("click ad"));
        Assert.Equal(100, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void PauseResumeAndBackToTheGarage()
    {
        Assert.StartsWith("pause: [resume]", Play("click play", "wait 1", "click pause"));
        // With the pause canvas up, main is disabled, so the ad button counts as hidden and the
        // click is refused.
        Assert.Equal("no click ad", Then("click ad"));
        Assert.StartsWith("main:", Then("click resume"));
        Assert.StartsWith("garage:", Then("click pause", "click garage"));
    }

    [Fact]
    public void ButtonsPopInAndShake()
    {
        PlayerPrefs.SetInt("money", 50);
        // With 50 money, buttons start at half scale and grow one after another by order. After
        // 0.2 seconds power is growing while control still waits. A click on speed shakes it and
        // it returns to scale 1.
        Assert.Contains("[control] x0.50", Program.Start());
        Then("wait 0.2");
        Assert.InRange(Scale("power"), 0.51f, 0.99f);
        Assert.Equal(0.5f, Scale("control"));
        Assert.DoesNotContain(" x", Then("wait 1"));
        Assert.Contains("[speed] x", Then("click speed"));
        Then("wait 0.5");
        Assert.Equal(1f, Scale("speed"));
    }
}
