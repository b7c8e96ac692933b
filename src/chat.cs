/*
 * Networked chat for each player object: the local player sends the typed line on Enter, or when
 * the PlayerPrefs flag gg is 1, through a server Command that broadcasts it by ClientRpc to every
 * client's chat text.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class chat : NetworkBehaviour 
{
	Text txt;
	InputField input;
	Text input1;
	int push;
	// Use this for initialization
	void Start () 
	{
		txt = GameObject.Find ("chat").GetComponent<Text> ();
		input = GameObject.Find ("input").GetComponent<InputField> ();
		input1 = GameObject.Find ("escribiendo").GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		push = PlayerPrefs.GetInt ("gg", 0);
		if (!isLocalPlayer) 
		{
			return;
		}

			if ((Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) && input.text != string.Empty) 
			{
				string mens = input.text;
				input.text = string.Empty;
				CmdEnviar (mens);
			}

		if (push == 1) {
			if (input.text != string.Empty) 
			{
				string mens = input.text;
				input.text = string.Empty;
				CmdEnviar (mens);
			}
			PlayerPrefs.SetInt ("gg", 0);
		}

			// While text is typed, a typing notice goes every frame through the server to all
			// clients; resetting it to a blank happens only locally.
			if(input.text != string.Empty)
			{
				CmdEscribe ("Escribiendo...");
			}
		else {
			input1.text = " ";
		}
	}

	[Command]
	void CmdEnviar(string mensaje)
	{
		RpcRecivir (mensaje);
	}

	[Command]
	void CmdEscribe(string mensaje)
	{
		RpcEscribe (mensaje);
	}

	[ClientRpc]
	public void RpcRecivir(string mensaje)
	{
		txt.text += "-" + mensaje + "\n";
	}
	[ClientRpc]
	public void RpcEscribe(string mensaje){
		input1.text = mensaje;
	}
}
