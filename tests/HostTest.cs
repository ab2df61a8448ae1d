using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in the host and drives it with the host's commands.
/// </summary>
public abstract class HostTest
{
    protected Host host;

    /// <summary>
    /// Starts afresh at the named scene, with the preferences that an earlier run saved.
    /// </summary>
    protected string Start(string scene = null, params (string key, object value)[] prefs)
    {
        host = new Host();
        foreach (var (key, value) in prefs)
            if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
        if (scene != null)
            Engine.LoadScene(Engine.Scenes.FindIndex(s => s.name == scene));
        return Do("wait 0.1");
    }

    protected string Do(params string[] lines) => string.Concat(lines.Select(host.Do)).Trim();

    protected string Get(string target, string member) => Do($"get \"{target}\" {member}");

    protected static T Find<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();

    protected static GameObject[] Named(string prefix) => Engine.Objects.Where(o => o.name.StartsWith(prefix)).ToArray();

    protected static float Animator(string name, string parameter) => Find<Animator>(name).GetFloat(parameter);

    /// <summary>
    /// The player catches the lying ball and holds it, as the catch button and the catch animation
    /// do.
    /// </summary>
    protected void Catch()
    {
        var ball = Host.Find("Ball").transform.position;
        Do("call AButton MobileController.SetButtonState", FormattableString.Invariant($"move \"Teammate 1\" {ball.x} 0 {ball.z - 0.5f}"), "wait 0.1",
            "call \"Teammate 1\" PlayerController.CatchBall", "wait 0.1");
    }

    /// <summary>
    /// The player throws the held ball, as the throw button and the throw animation do.
    /// </summary>
    protected void Throw() =>
        Do("call AButton MobileController.SetButtonState", "wait 0.1", "call \"Teammate 1\" PlayerController.ThrowBall");
}
