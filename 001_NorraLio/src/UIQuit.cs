using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quit prompt. Confirming exits the application; declining removes the prompt.
/// </summary>
public class UIQuit : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnYesButtonClicked()
    {
        // The event is logged before quitting because the app may close before anything after Quit
        // runs.
        CommonAnalyticAdapter.Instance.LogEventWithParams("APP_QUIT", null);
        Application.Quit();
    }

    public void OnNoButtonClicked()
    {
        Destroy(gameObject);
    }
}
