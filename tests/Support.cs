using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine and the game's statics are global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the stand-in engine for the tests: a fresh start, a scene, frames, buttons.</summary>
public static class Game
{
    /// <summary>What the engine and the scripts printed since the last Load.</summary>
    public static StringWriter Log = new StringWriter();

    /// <summary>As a fresh process: every static of the game at its initial value, the random
    /// seed fixed, no virtual button held.</summary>
    public static void Fresh()
    {
        foreach (var type in typeof(Player_Control).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly)
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer != null) Rerun(type.TypeInitializer);
        }
        UnityEngine.Random.InitState(1);
        foreach (var button in new[] { "Left", "Right", "Jump" }) CrossPlatformInputManager.SetButtonUp(button);
    }

    /// <summary>Runs a type's static initializer again. TypeInitializer.Invoke(null, null) does not:
    /// on .NET it only makes sure the initializer has run once.</summary>
    static void Rerun(ConstructorInfo initializer)
    {
        var call = new DynamicMethod("Rerun", null, Type.EmptyTypes, initializer.Module, true);
        var il = call.GetILGenerator();
        il.Emit(OpCodes.Call, initializer);
        il.Emit(OpCodes.Ret);
        ((Action)call.CreateDelegate(typeof(Action)))();
    }

    /// <summary>Fresh, then builds the scene as build scene 0 (its Awakes run); the console is captured in Log.</summary>
    public static void Load(Action build)
    {
        Fresh();
        Console.SetOut(Log = new StringWriter());
        Engine.BuildScenes.Clear();
        Engine.BuildScenes.Add(build);
        SceneManager.LoadScene(0);
    }

    /// <summary>Scene 0 as the example loads it, the title passed with a Jump press; returns the player.</summary>
    public static GameObject Start()
    {
        Load(Scene0.Build);
        Run(5);
        Press("Jump", 1);
        Run(40);
        return GameObject.Find("Player");
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>Holds a virtual button for that many frames, then lets go.</summary>
    public static void Press(string button, int frames)
    {
        CrossPlatformInputManager.SetButtonDown(button);
        Run(frames);
        CrossPlatformInputManager.SetButtonUp(button);
    }
}
