// Stand-in for the 9Game payment SDK (SDKUnityCore, SDKUnityProtocolKeys): a billing service,
// plain. It keeps each pay request the game hands it, where a test can read it, and answers
// unpaid: no payment goes through here and no result is ever sent back. A fresh engine is a fresh
// run of the game.
using System.Collections.Generic;
using UnityStandIn;

public static class SDKUnityProtocolKeys
{
    public const string APP_ID = "APP_ID";
    public const string APP_NAME = "APP_NAME";
    public const string PRODUCT_ID = "PRODUCT_ID";
}

public static class SDKUnityCore
{
    static readonly List<string> sPayRequests = new List<string>();

    static SDKUnityCore()
    {
        Engine.Resetting += () => { sPayRequests.Clear(); Started = false; };
    }

    /// <summary>The JSON of each pay call, in order; each stays unpaid.</summary>
    internal static IList<string> PayRequests { get { return sPayRequests; } }

    /// <summary>Whether the SDK was started and not yet closed.</summary>
    internal static bool Started { get; private set; }

    public static void init(string param) { Started = true; }

    public static void exitSDK() { Started = false; }

    public static void pay(string json) { sPayRequests.Add(json); }
}
