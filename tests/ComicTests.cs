/*
 * Drives the example scene through the stub's fixed-step loop and checks the time-stamped lines it
 * prints. Each test gets a fresh scene: the constructor clears the static engine state, captures
 * Console output, builds the scene and runs one step so Start has run. Play then starts the comic,
 * runs to a given game time and returns everything printed.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ComicTests   // the example's scene; the printed lines are what a player sees
{
    readonly StringWriter screen = new();
    readonly ComicMasterScript master;

    public ComicTests()
    {
        // Scene objects, pending invokes and the step count are static, so without this a test
        // would see the last one's state.
        Application.Reset();
        // Redirected before the first step so its lines are captured too.
        Console.SetOut(screen);
        master = Scene.Build();
        // One step at time 0; afterwards steps is 1, so StartComic's lines print at 0.02.
        Application.Run(0.02f);   // the first step, as the example runs it
    }

    string Play(float until)
    {
        master.StartComic();
        Application.Run(until);
        return screen.ToString();
    }

    [Fact]
    public void StartShowsTheStartScreenAndNoPage()
    {
        Assert.True(master.StartCanvas.activeSelf);
        Assert.DoesNotContain(master.Comic, page => page.activeSelf);
    }

    [Fact]
    public void StartComicHidesTheStartScreenAndOpensTheSecondPage()
    {
        master.StartComic();
        Assert.False(master.StartCanvas.activeSelf);
        Assert.False(master.Comic[0].activeSelf);
        Assert.True(master.Comic[1].activeSelf);
    }

    [Fact]
    public void APagePlaysItsSoundThenShowsEachBalloonWhileItsClipPlays()
    {
        var shown = Play(8);
        Assert.Contains("0.02 Page 1 shown\n0.02 Page 1 plays Thunder (2 s)\n1.04 Balloon 1 shown\n", shown);   // StartDelay 1 s
        Assert.Contains("3.54 Page 2 shown\n4.06 Balloon 2a shown\n4.06 Page 2 plays Who is there? (1 s)\n5.06 Balloon 2a hidden\n"
            + "5.58 Balloon 2b shown\n5.58 Page 2 plays Only the wind. (1 s)\n6.58 Balloon 2b hidden\n7.58 Page 2 hidden\n", shown);
    }

    [Fact]
    public void TheNextPageOpensHalfASecondAfterOneCloses()
    {
        var shown = Play(9.5f);
        Assert.Contains("3.04 Page 1 hidden\n3.54 Page 2 shown\n", shown);
        Assert.Contains("8.08 Page 3 shown\n9.08 Page 3 hidden\n9.08 EndCanvas shown\n", shown);   // no dialogs: closes after its StartDelay
    }

    [Fact]
    public void TheEndScreenShowsAfterTheLastPageAndTheComicQuits4sLater()
    {
        Assert.EndsWith("9.08 Page 3 hidden\n9.08 EndCanvas shown\n13.08 quit\n", Play(float.MaxValue));
        Assert.True(master.EndCanvas.activeSelf);
    }

    [Fact]
    public void EscapeQuitsAtTheNextStepOnThePageItWasOn()
    {
        Play(5);
        // Run(5) stopped with Time.time at 5.00, so the next step sees the key and quits there,
        // while page 2 is still open.
        Input.held.Add(KeyCode.Escape);
        Application.Run(float.MaxValue);
        Assert.EndsWith("5.00 quit\n", screen.ToString());
        Assert.True(master.Comic[2].activeSelf);
    }
}
