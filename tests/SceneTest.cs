using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene through the start's own registration, with the scripts' statics back at their
/// first values, and plays it with the start's typed commands.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest(string scene = "Village")
    {
        foreach (Transform root in Object.FindObjectsOfType<Transform>())
        {
            if (root.parent == null) Object.Destroy(root.gameObject);
        }
        DayTracker.dayCounter = 1;
        TrustValues.multiplierVT = TrustValues.multiplierPT = 1;
        TrustValues.villageTrust = TrustValues.pantherTrust = TrustValues.fenceIntegrity = 0;
        TrustValues.planksCount = 0;
        CollectBerries.berries = false;
        InfoMenu.isShowing = false;
        InfoMenu.isRed = true;
        Console.SetOut(output);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    protected static void Run(params string[] lines) => Array.ForEach(lines, Commands.Run);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    protected static string Label(string button) => Find(button).transform.GetChild(0).GetComponent<TMP_Text>().text;
}
