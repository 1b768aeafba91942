using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Runs the player on a fresh data folder, its output captured.</summary>
public abstract class PlayerTest : IDisposable
{
    /// <summary>A data folder that isn't there yet, as on a fresh machine.</summary>
    protected readonly string folder = Path.Combine(Directory.CreateTempSubdirectory().FullName, "data");
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    Player player;

    protected PlayerTest()
    {
        Console.SetOut(output);
        Application.persistentDataPath = folder;
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>A new run of the player, as a new process would start it (static state fresh).</summary>
    protected void Start(string scene)
    {
        SoundManager.soundOn = SoundManager.musicOn = 1;
        MakeUpSalonGameManager.eyebrowsToDraw = MakeUpSalonGameManager.lipsticToDraw = MakeUpSalonGameManager.eyeShadowToDraw = null;
        player = new Player(folder);
        player.Load(scene);
    }

    /// <summary>Quits (PlayerPrefs are written, as Unity does on quit) and starts again.</summary>
    protected void Restart(string scene)
    {
        PlayerPrefs.Save();
        Start(scene);
    }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            int before = output.ToString().Length;
            player.Execute(command);
            Assert.DoesNotContain("error:", output.ToString().Substring(before));
        }
    }

    /// <summary>Equal within what a PNG's 8 bits a channel keep.</summary>
    protected static void Near(Color expected, Color actual)
    {
        Assert.True(System.Math.Abs(expected.r - actual.r) + System.Math.Abs(expected.g - actual.g) + System.Math.Abs(expected.b - actual.b)
            + System.Math.Abs(expected.a - actual.a) < 0.02f, $"expected {expected}, got {actual}");
    }

    protected string Output => output.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject At(string path) => Player.Resolve(path);
    protected static T At<T>(string path) => Player.Resolve(path).GetComponent<T>();
}
