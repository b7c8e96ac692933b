/*
 * Starts a network client on demand and, when running as host, stops it once the PlayerPrefs flag
 * offserver becomes 1.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class btn_chat : MonoBehaviour
{
	public NetworkManager manager;
	private int salir;

	// Use this for initialization
	void Start ()
	{
		PlayerPrefs.SetInt ("offserver", 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		salir = PlayerPrefs.GetInt ("offserver", 0);
		manager = GetComponent<NetworkManager> ();
		if(NetworkServer.active && NetworkClient.active && salir == 1)
		{
			PlayerPrefs.SetInt ("offserver", 0);
			manager.StopHost();
		}
	}

	public void iniciar()
	{
		// manager is set in Update, so at least one frame must run first unless it is assigned in
		// the inspector.
		if (!NetworkClient.active && !NetworkServer.active && manager.matchMaker == null)
		{
			manager.StartClient ();
		}
	}
}
