using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The tests share the engine's static state (PlayerPrefs, the scene, Time), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from cleared PlayerPrefs, released axes and normal time, with the log captured.</summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Hold(0, 0, 0, 0);
        Console.SetOut(log);
    }

    protected static void Hold(float cab, float boom, float dipper, float bucket)
    {
        CrossPlatformInputManager.SetAxis("Horizontal_crane1", cab);
        CrossPlatformInputManager.SetAxis("Vertical_crane", boom);
        CrossPlatformInputManager.SetAxis("Vertical_crane1", dipper);
        CrossPlatformInputManager.SetAxis("Horizontal_crane", bucket);
    }
}
