// Stand-in for the net.krej packages (Singleton, FramerateCounter, AutoQualityChooser): small
// working replacements written from their one caller, ParticleAmountIncreaser.
using UnityEngine;

namespace net.krej.Singleton
{
    /// <summary>The scene's one T, found or created on first use.</summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null) sInstance = FindObjectOfType<T>();
                if (sInstance == null) sInstance = new GameObject(typeof(T).Name).AddComponent<T>();
                return sInstance;
            }
        }
    }
}

namespace net.krej.FPSCounter
{
    /// <summary>Frames per second over the last half second of unscaled time.</summary>
    public class FramerateCounter : MonoBehaviour
    {
        public float currentFrameRate;
        int mFrames;
        float mTime;

        void Update()
        {
            mFrames++;
            mTime += Time.unscaledDeltaTime;
            if (mTime >= 0.5f)
            {
                currentFrameRate = mFrames / mTime;
                mFrames = 0;
                mTime = 0f;
            }
        }
    }
}

namespace net.krej.AutoQualityChooser
{
    [System.Serializable]
    public class AutoQualityChooserSettings
    {
        public float minAcceptableFramerate = 25f;
    }

    public class AutoQualityChooser : MonoBehaviour
    {
        public AutoQualityChooserSettings settings = new AutoQualityChooserSettings();
    }
}
