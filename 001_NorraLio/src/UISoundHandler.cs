/*
 * Plays the chosen UISOUND through SoundManager each time the Button on this object is clicked,
 * keeping the listener registered only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UISoundHandler : MonoBehaviour {

    [SerializeField]
    SoundManager.UISOUND _MainSoundName;

    Button mButton;

    void Awake() {
        mButton = GetComponent<Button>();
    }

    void OnEnable() {
        mButton.onClick.AddListener(ClickEventListener);
    }

    void OnDisable() {
        mButton.onClick.RemoveListener(ClickEventListener);
    }


    void ClickEventListener() {
        SoundManager.Instance.PlayUISound(_MainSoundName);
    }
}
