using UnityEngine;
using System.Data.SqlClient;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Botones : MonoBehaviour
{
	[Header("Scene_1")]
	public GameObject I,R,B,S,A;
	[Header("Registrarse")]
	public Toggle politicas;
	private byte corp;
	Conexion conex = new Conexion();
	CRUD_Comenzar crud=new CRUD_Comenzar();
	// Use this for initialization
	void Start ()
	{
		I.SetActive(true);
		S.SetActive (false);
		R.SetActive(false);
		B.SetActive(false);
		A.SetActive(false);
		PlayerPrefs.SetInt ("idCliente", 0);
	}
  // Update is called once per frame
  void Update ()
  {
	}
	public void atras()
	{
		I.SetActive(true);
		S.SetActive (false);
		R.SetActive(false);
		B.SetActive(false);
		A.SetActive(false);

	}

	public void registrarse()
	{
		I.SetActive(false);
		S.SetActive (false);
		R.SetActive(true);
		B.SetActive(true);
		A.SetActive(true);
	}
	public void cuenta_existente()
	{
		I.SetActive(false);
		R.SetActive (false);
		S.SetActive (true);
		B.SetActive(false);
		A.SetActive(true);
	}
	public void Recuperar_contra(string namescene){
		SceneManager.LoadScene(namescene);
	}
	public void Entrar_sistema(string namescene){
		crud.Entrar_sistema();
	}
	public void Registrase_sistema(string namescene){
		// Registration runs only while the policies toggle is on; otherwise the click does
		// nothing.
		if (politicas.isOn == true) {
			crud.registrarse ();
		} else {
		}
	}
}
