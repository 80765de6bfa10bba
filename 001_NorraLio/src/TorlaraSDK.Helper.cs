// ReSharper disable once CheckNamespace
// ReSharper disable once InconsistentNaming

using Torlara;

/// <summary>
/// Static entry points forwarding to the TorlaraHelper instance.
/// </summary>
public class TorlaraSDK {

    public static void Init(string gameID) {
        TorlaraHelper.Instance.Create(gameID, 1);
    }

    public static void QuitGame() {
        TorlaraHelper.Instance.QuitGame();
    }
}
