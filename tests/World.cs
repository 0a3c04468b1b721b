using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh stand-in world with a settings file of its own.</summary>
public abstract class World : IDisposable
{
    protected World(string level = "MainMenu")
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Host.Reset(level);
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    /// <summary>What the last frame drew of this kind, found by its style's name or its text.</summary>
    protected static GUIRecord Drawn(string kind, string styleOrText) =>
        Host.drawn.FirstOrDefault(r => r.kind == kind && (r.style?.name == styleOrText || r.text == styleOrText));

    /// <summary>Runs frames until the condition holds (at most max seconds) and returns the seconds that took.</summary>
    protected static float Until(Func<bool> condition, float max = 10)
    {
        float start = Time.time;
        while (!condition() && Time.time - start < max) Host.Step();
        Assert.True(condition());
        return Time.time - start;
    }

    /// <summary>Clicks the middle of what was drawn, and runs the frame.</summary>
    protected static void ClickOn(GUIRecord record)
    {
        Host.Click(record.rect.center.x, record.rect.center.y);
        Host.Step();
    }
}
