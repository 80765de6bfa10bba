using UnityEngine;

/// <summary>
/// This holds a single editable color with no behaviour of its own.
/// </summary>
public class ColorType : MonoBehaviour
{
    [SerializeField]
    private Color color;

    public Color Color
    {
        get { return color; }
        set { color = value; }
    }

	// Use this for initialization
	void Start()
    {	
	}
	
	// Update is called once per frame
	void Update()
    {	
	}
}
