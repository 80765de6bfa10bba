// Stand-in for the 9Game payment SDK (SDKUnityCore, SDKUnityProtocolKeys): a billing service.
// It keeps what the game hands it and answers unpaid: no payment succeeds here unless a test's
// own call to Succeed says so.
using System;
using System.Collections.Generic;

public static class SDKUnityProtocolKeys
{
    public const string APP_ID = "APP_ID";
    public const string APP_NAME = "APP_NAME";
    public const string PRODUCT_ID = "PRODUCT_ID";
}

public static class SDKUnityCore
{
    static readonly List<string> sPayRequests = new List<string>();

    /// <summary>The JSON of each pay call, in order.</summary>
    public static IList<string> PayRequests { get { return sPayRequests; } }

    /// <summary>Whether the SDK was started and not yet closed.</summary>
    public static bool Initialized { get; private set; }

    /// <summary>Raised with the pay JSON when a payment went through; only Succeed raises it.</summary>
    public static event Action<string> OnPaid;

    public static void init(string param) { Initialized = true; }

    public static void exitSDK() { Initialized = false; }

    /// <summary>Records the request; the payment stays unpaid.</summary>
    public static void pay(string json) { sPayRequests.Add(json); }

    /// <summary>For a test only: reports the last request as paid.</summary>
    public static void Succeed()
    {
        if (sPayRequests.Count > 0 && OnPaid != null) OnPaid(sPayRequests[sPayRequests.Count - 1]);
    }
}
