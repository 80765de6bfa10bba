/*
 * Deactivates its GameObject on wake unless Unity's quality level index is 2 (High), and exposes
 * that index as a QualityLevel.
 */
using UnityEngine;

public class DisableOnLowQuality : MonoBehaviour
{
    public enum QualityLevel
    {
        High = 2,
        Mid = 1,
        Low = 0
    }

	void Awake ()
    {
        if (QualitySettings.GetQualityLevel() != (int)QualityLevel.High)
            this.gameObject.SetActive(false);
	}
	
    public static QualityLevel GetCurrentQualityLevel()
    {
        return (QualityLevel)QualitySettings.GetQualityLevel();
    }
}
