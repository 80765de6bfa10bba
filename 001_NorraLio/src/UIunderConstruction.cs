using UnityEngine;

/// <summary>
/// Notice panel. Pressing OK destroys the whole GameObject.
/// </summary>
public class UIunderConstruction : MonoBehaviour {

	private Animator mAnimator;
	// Use this for initialization
	void Start () {


	}

	public void OnOKButtonClicked()
	{
		Destroy (gameObject);
	}
}
