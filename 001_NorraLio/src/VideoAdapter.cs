/*
 * A lazily found singleton that plays a full-screen movie through Handheld on a black background.
 * It uses the given file name, or a fixed default file when the name is null.
 */
using UnityEngine;

public class VideoAdapter : MonoBehaviour 
{
    #region SINGLETON PATTERN
    static VideoAdapter sInstance;
    
    public static VideoAdapter Instance
    {
        get 
        {
            // Searched with FindObjectOfType only while the cache is null. The result stays null
            // if no instance is in the scene.
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<VideoAdapter>();
            }
            return VideoAdapter.sInstance;
        }
    }
    #endregion

	#region VARIABLES & PROPERTIES
	[SerializeField]
	private float _Duration = 28f;
	public float Duration {
		get {
			return _Duration;
		}
		set {
			_Duration = value;
		}
	}
	#endregion

	void OnApplicationFocus(bool focus)
	{
	}

	/// <summary>
	/// CancelOnInput, the default, lets a touch end playback.
	/// </summary>
	public void PlayVideo(FullScreenMovieControlMode playMode = FullScreenMovieControlMode.CancelOnInput, string VideoName =null)
	{
        if (VideoName != null)
        {
            Handheld.PlayFullScreenMovie(VideoName, Color.black, playMode);
        }
        else
        {
            Handheld.PlayFullScreenMovie("DefaultVideo.mp4", Color.black, playMode);
        }
	}
}
