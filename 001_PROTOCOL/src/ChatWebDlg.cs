using UnityEngine;

/// <summary>
/// Unity calls Start once and Update every frame; both are empty.
/// </summary>
public class ChatWebDlg : MonoBehaviour
{	

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


}
