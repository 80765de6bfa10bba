// The start. Unity loads the StartUp scene and calls the scripts on it; this does that part and
// no more: it creates the scene's objects through the engine stand-in with the game's own
// classes, then runs frames until Application.Quit() or the frame count given on the command
// line (default 300), printing the log. The servers the game talks to don't exist here, so it
// starts their stand-in on this machine and, unless UNITY_HOST_MAP is already set, points the
// code's hosts at it.
using System;
using System.IO;
using System.Text.Json;
using NorraLio.GameStateMachine;
using NorraLio.Popup;
using UnityEngine;
using UnityStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
        using StandInServers.StandInServer server = new StandInServers.StandInServer();
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_HOST_MAP")))
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", server.HostMap("cdn.example", "ads.example"));
        Engine.Reset("StartUp");
        Engine.LoadObjects(BuildStartUpScene);
        int ran = Engine.Run(frames, realTime: true);
        Debug.Log("Ran " + ran + " frames" + (Engine.QuitRequested ? "; the game quit." : "."));
        return 0;
    }

    /// <summary>
    /// The persistent objects of the StartUp scene, one object per manager, all under the
    /// StateController's object, whose DontDestroyOnLoad keeps them over every scene load.
    /// </summary>
    public static void BuildStartUpScene()
    {
        Transform root = new GameObject("StateController", typeof(StateController)).transform;
        new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem)).transform.SetParent(root);
        new GameObject("InternetReachabilityVerifier", typeof(InternetReachabilityVerifier)).transform.SetParent(root);
        Type[] managers =
        {
            typeof(SaveDBManager), typeof(CurrencyManager), typeof(XPManager), typeof(EnergyManager),
            typeof(ChapterDBManager), typeof(CharDBManager), typeof(MissionDBManager), typeof(CharUpgradeManager),
            typeof(GameHeroManager), typeof(SoundManager), typeof(PopupManager), typeof(CommonAnalyticAdapter),
            typeof(UnityAnalyticAdapter), typeof(AchievementHandler), typeof(DailyBonusController),
            typeof(AdNetworkServerAdapter), typeof(TorlaraInitialization), typeof(PokktAdapter),
            typeof(TimerManager), typeof(InterruptHandler), typeof(IAPAdapter), typeof(CommonIAPAdapter),
            typeof(HeyZapAdapter), typeof(FlurryAdapter),
            typeof(MainMenu), typeof(FacebookAdapter), typeof(CyvoTro.GooglePlayGameServices.GPGSAdapter),
            typeof(CyvoTro.GooglePlayGameServices.GameSocialAdapter), typeof(DebugUtilityManager), typeof(ReviewQuestionList),
            typeof(VideoAdapter),
        };
        foreach (Type manager in managers) AddSceneObject(manager).transform.SetParent(root);
    }

    /// <summary>The inspector values the StartUp scene holds, per component type (StartUp.json), read once.</summary>
    static readonly JsonElement sScene = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StartUp.json"))).RootElement;

    /// <summary>
    /// An object of the StartUp scene with the inspector values the scene holds for it, set before
    /// its Awake as the engine does.
    /// </summary>
    public static Component AddSceneObject(Type type)
    {
        GameObject go = new GameObject(type.Name);
        go.SetActive(false);
        Component component = go.AddComponent(type);
        if (sScene.TryGetProperty(type.Name, out JsonElement values)) Engine.SetFields(component, values.GetRawText());
        go.SetActive(true);
        return component;
    }
}
