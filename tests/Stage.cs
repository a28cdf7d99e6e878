// The tests' one shared helper: each test starts as a new process would, with the start's scenes
// registered and the log captured. The engine stand-in's state is global, so tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Stage
{
    protected readonly StringWriter log = new StringWriter();

    protected Stage()
    {
        Host.Reset();
        Scenes.Register();
        TimeController.isGamePaused = TimeController.isTimeOver = Detection2.gamesover = false;
        Console.SetOut(log);
    }

    // Loads the start's round as this scene and runs its first frame.
    protected static Detection2 Round(int scene)
    {
        Host.scenes[scene] = Scenes.Round;
        Host.Load(scene);
        Host.Frame();
        return GameObject.FindWithTag("Player").GetComponent<Detection2>();
    }

    protected static GameDialogs Dialogs => Camera.main.GetComponent<GameDialogs>();
    protected static TimeController Clock => Camera.main.GetComponent<TimeController>();
}
