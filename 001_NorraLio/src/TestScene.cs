using UnityEngine;

using UnityEngine.SceneManagement;

public class TestScene : MonoBehaviour
{
    public GameObject hudCanvas;

    // Use this for initialization
    void Start ()
	{
		// Build indices 1 to 4 load additively; each finishes next frame, so the HUD is enabled
		// first.
		SceneManager.LoadScene(1, LoadSceneMode.Additive);
		SceneManager.LoadScene(2, LoadSceneMode.Additive);
		SceneManager.LoadScene(3, LoadSceneMode.Additive);
		SceneManager.LoadScene(4, LoadSceneMode.Additive);

        hudCanvas.SetActive(true);
	}

    // Update is called once per frame
    void Update()
    {

    }
}
