using UnityEngine;

/// <summary>
/// Entry scene that only forwards to the "Logo" scene on its first frame.
/// </summary>
public class GameStart : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        Application.LoadLevel("Logo");
    }
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
