using UnityEngine;
using Torlara;

/// <summary>
/// Static wrapper so game code calls the Torlara SDK through one place.
/// </summary>
public static class TorlaraSdk
{
    public static void Init(string gameID, bool testMode = false)
    {
        // Runtime environment is always Kiwix; only testMode varies.
        Sdk.InitWithParams(gameID, Sdk.RuntimeEnvironment.Kiwix, testMode);
    }

    public static void QuitGame()
    {
        Sdk.QuitGame();
    }
}
