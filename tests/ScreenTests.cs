/*
 * Each test opens one test screen by its launch argument, presses its GUI buttons and waits. It
 * checks that the expected clone appears and, once its time has passed, that only one active
 * object remains. Events and scores are read from printed output or from listeners added to the
 * spawned component.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The test screens: each effect made, moved and gone.</summary>
public class ScreenTests
{
    /// <summary>
    /// One active object left counts as the scene back at rest after an effect.
    /// </summary>
    private static int Alive() { return Engine.objects.Count(o => o.activeInHierarchy); }

    [Fact]
    public void EffectsScreenButtonsRunToTheEnd()
    {
        Play.Launch("effects");
        // Labels and clone names pair up by index. Both bomb buttons make RowBomb_link.
        string[] made = { "Exp1_bouns(Clone)", "StarRadius_link(Clone)", "empty_link(Clone)", "RowBomb_link(Clone)", "RowBomb_link(Clone)" };
        string[] labels = { "Test Exp1", "Start_Radio", "Star_line", "RowBombExp", "ColBombExp" };
        for (int i = 0; i < labels.Length; i++)
        {
            Play.Do("gui " + labels[i], "wait 0.1");
            Assert.True(Play.Live(made[i]), labels[i]);
            Play.Do("wait 3");
            Assert.Equal(1, Alive());
        }
    }

    [Fact]
    public void EventsReachTheirHandlers()
    {
        Play.Launch("events");
        // Event_1 reaches two handlers, string first and then int. Event_2 prints the data it
        // carries.
        Assert.Equal("Event_1_handle_string\nEvent_1_handle_int\n", Play.Do("gui Test Event_1"));
        Assert.Equal("Event_2_handle_string_data==100=====TEST USER\n", Play.Do("gui Test Event_2"));
    }

    [Fact]
    public void PopScoreAndFlyingScore()
    {
        Play.Launch("scores");
        Play.Do("gui PopScore Test1", "wait 0.1");
        Assert.Equal(10, Play.One<PopScore_style>().Txt.crrrentScore);
        Play.Do("wait 2");
        Assert.Equal(1, Alive());
        Play.Do("gui PopFlyScore Test2");
        FlyScore_style fly = Play.One<FlyScore_style>();
        int landed = 0;
        // The listener keeps the score carried by the landing event, which should be 40.
        fly.addEventListener(GameEvent.FLY_SCORE_END, e => landed = ((FlyEvent)e.data).Score);
        Play.Do("wait 2");
        Assert.Equal(40, landed);
        Assert.Equal(1, Alive());
    }

    [Fact]
    public void TrailFliesAndGoes()
    {
        Play.Launch("trail");
        Play.Do("gui trailLine1", "wait 0.3");
        Vector3 flying = GameObject.Find("TrailLine_Link(Clone)").transform.position;
        // After 0.3 s the trail has left x -1.5.
        Assert.NotEqual(-1.5f, flying.x);
        Play.Do("wait 2");
        Assert.Equal(1, Alive());
    }

    [Fact]
    public void HintWindowOpensWithItsArrowAndCloses()
    {
        Play.Launch("tips");
        Play.Do("wait 0.5");
        Assert.Contains("windows: \n", Play.Do("show"));
        Play.Do("wait 1");
        TipWIndowsScript tip = Play.One<TipWIndowsScript>();
        // The middle background stretches to (rows × 26 + 10) / 24 for the first row count.
        Assert.Equal((tip.Tip_row[0] * 26f + 10f) / 24f, tip.Center_BG.transform.localScale.y);
        Assert.Equal(new Vector3(0, 2, 0), GameObject.Find("Arrow_link(Clone)").transform.position);
        Assert.Contains("windows: \n", Play.Do("tap CloseButton", "show"));
        Assert.False(Play.Live("Arrow_link(Clone)"));
        // Beside its spot, the arrow points from where the box ends up.
        Play.One<TipEx>().ShowHint(new Hashtable { { "N", 1 }, { "x", 1f }, { "y", 2f }, { "DelayTime", 0.1f } });
        Play.Do("wait 0.2");
        Transform arrow = GameObject.Find("Arrow_link(Clone)").transform;
        Vector3 box = Play.One<TipWIndowsScript>().TipInfo.transform.position;
        // The arrow's z rotation, converted from radians to degrees, must equal the angle of the
        // line from the box to the arrow, to three places.
        Assert.Equal(Mathf.Atan2(arrow.position.y - box.y, arrow.position.x - box.x) * 57.29578f, arrow.eulerAngles.z, 3);
    }
}
