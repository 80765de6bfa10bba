/*
 * On start, parses the saved ad network name into an ADNetworkList value and initializes the
 * Torlara SDK only when it is Torlara.
 */
using UnityEngine;

public class TorlaraInitialization : MonoBehaviour {

    void Start() {
        HandleZeroGameStatus();
    }

    private void HandleZeroGameStatus() {
        // Enum.Parse throws if the saved string names no enum member.
        AdNetworkServerAdapter.ADNetworkList listItem = (AdNetworkServerAdapter.ADNetworkList)System.Enum.Parse(typeof(AdNetworkServerAdapter.ADNetworkList), SavedData.GetData(SavedData.STR_PREF.PREF_CURRENT_ADNETWORK));

        // Any network other than torlara leaves the SDK uninitialized.
        switch (listItem) {
            case AdNetworkServerAdapter.ADNetworkList.Torlara:
                this.InitPlack();
                break;
        }
    }

    private void InitPlack() {
        Debug.Log("Init Torlara");
        TorlaraSDK.Init("YOUR_GAME_ID");
    }
}
