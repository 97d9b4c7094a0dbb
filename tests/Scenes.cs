using System;
using System.IO;
using Spine.Unity;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the scenes the way the player stand-in does, each test in a new data folder.</summary>
static class Scenes
{
    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        return dir;
    }

    public static void Load(string scene)
    {
        Time.timeScale = 1;
        Player.RegisterScenes();
        Engine.Load(scene);
    }

    /// <summary>The game scene, in a new data folder unless <paramref name="fresh"/> is false.</summary>
    public static J_GameManager Game(bool fresh = true)
    {
        if (fresh)
        {
            NewFolder();
        }
        Load("02. GameScene");
        return (J_GameManager)Player.Script();
    }

    /// <summary>A new game whose player has chosen a name.</summary>
    public static J_GameManager Named()
    {
        J_GameManager game = Game();
        Player.Command("type 하나");
        Player.Command("OnClicked_Name_Sel");
        return game;
    }

    /// <summary>A named player who forged a weapon up to this level and equipped it.</summary>
    public static J_GameManager Equipped(int lv)
    {
        J_GameManager game = Named();
        UnityEngine.Random.InitState(lv);
        while (game.weapone_lv < lv)
        {
            Player.Command("OnClicked_Upgrade");
            Player.Command("wait 3");
            Player.Command("OnClicked_Retire_free");
        }
        Player.Command("OnClicked_Equip");
        return game;
    }

    /// <summary>Breaks the forge weapon: level 38 succeeds only on a roll of 1.</summary>
    public static void Break(J_GameManager game)
    {
        game.weapone_lv = 38;
        UnityEngine.Random.InitState(1);
        Player.Command("OnClicked_Upgrade");
        Player.Command("wait 3");
    }

    public static string Read(string file)
    {
        return File.ReadAllText(Application.persistentDataPath + file);
    }

    /// <summary>The skeleton animation that MakeScene last set.</summary>
    public static string Forge(J_GameManager game)
    {
        string name;
        game.makescene_spine.GetComponent<SkeletonAnimation>().AnimationState.tracks.TryGetValue(0, out name);
        return name;
    }

    /// <summary>What the action prints, as Debug.Log and OpenURL write it.</summary>
    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
