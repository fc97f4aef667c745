using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene of the stand-in for each test, with what it prints captured.
/// </summary>
public abstract class SceneTest
{
    readonly StringWriter log = new StringWriter();
    readonly List<GameObject> roots = new List<GameObject>();
    protected readonly string dir = Directory.CreateTempSubdirectory().FullName + "/";

    protected SceneTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
    }

    protected string printed => log.ToString();

    /// <summary>
    /// A new object holding T; a root object waits inactive, so that Inspector values are set before play activates it.
    /// </summary>
    protected T add<T>(string name, Component parent = null) where T : Component, new()
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent.transform);
        else { g.SetActive(false); roots.Add(g); }
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Activates the new root objects in the order they were made, then plays frames until done holds.
    /// </summary>
    protected void play(Func<bool> done = null)
    {
        roots.ForEach(g => g.SetActive(true));
        roots.Clear();
        for (int i = 0; i < 2 || done != null && !done(); i++)
        {
            Assert.True(i < 300, "timed out: " + printed);
            Host.Frame(0.02f);
            Thread.Sleep(10);
        }
    }

    /// <summary>A file:// URL to a file written into the test's folder.</summary>
    protected string file(string name, string text = null)
    {
        if (text == null) File.WriteAllBytes(dir + name, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAYAAABytg0kAAAACklEQVR4XmPAAAAAEgABhRP/oQAAAABJRU5ErkJggg=="));
        else File.WriteAllText(dir + name, text);
        return "file://" + dir + name;
    }
}
