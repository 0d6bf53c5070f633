// Does the Unity editor's part: builds the comic's scene in code, as the inspector would wire it, and plays it.
using System;
using System.Collections.Generic;
using UnityEngine;

var master = Scene.Build();
// Stops after one step (time 0.02), so that only the master's Start has run before StartComic.
Application.Run(0.02f);   // the first step: Start shows the start screen
Console.WriteLine("Enter clicks Start; Escape quits");
// With redirected input there is no one to press Enter, so the comic starts at once.
if (!Console.IsInputRedirected) Console.ReadLine();
master.StartComic();   // as the start screen's button does
// Real time sleeps 20 ms a step and reads keys, so Escape works; float.MaxValue ends only on a
// quit.
Application.Run(float.MaxValue, true);

public static class Scene
{
    static PageScript.strucDialog Dialog(string balloon, string clip, float length, float endDelay) =>
        new() { Balloon = new GameObject(balloon, false), Clip = new AudioClip { name = clip, length = length }, EndDelay = endDelay };

    static GameObject Page(string name, float startDelay, AudioClip soundClip, params PageScript.strucDialog[] dialogs)
    {
        // Hidden, as each balloon is: the loop skips its script until the comic shows the page.
        var page = new GameObject(name, false);
        page.AddComponent<AudioSource>();
        var script = page.AddComponent<PageScript>();
        script.StartDelay = startDelay;
        script.SoundClip = soundClip;
        script.Dialogs = new(dialogs);
        return page;
    }

    public static ComicMasterScript Build()
    {
        var comic = new List<GameObject>   // before the master: it sees a page close in that step
        {
            new GameObject("Cover", false),   // Comic[0]: StartComic begins at Comic[1]
            Page("Page 1", 1, new AudioClip { name = "Thunder", length = 2 }, Dialog("Balloon 1", "Hello?", 1.5f, 0.5f)),
            Page("Page 2", 0.5f, null, Dialog("Balloon 2a", "Who is there?", 1, 0.5f), Dialog("Balloon 2b", "Only the wind.", 1, 1)),
            Page("Page 3", 1, null),
        };
        // Active, so its Start and FixedUpdate run from the first step.
        var master = new GameObject("Master").AddComponent<ComicMasterScript>();
        master.StartCanvas = new GameObject("StartCanvas", false);
        master.EndCanvas = new GameObject("EndCanvas", false);
        master.Comic = comic;
        return master;
    }
}
