using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Both methods only raise PlayerPrefs flags; chat and btn_chat act on them in Update.
/// </summary>
public class boton : NetworkBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void enviar()
	{
			PlayerPrefs.SetInt ("gg", 1);
	}

	public void salir()
	{
		PlayerPrefs.SetInt ("offserver", 1);
	}
}
