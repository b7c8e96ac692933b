/*
 * Handles registration and login against the cliente table. Each public action first finds its UI
 * widgets by GameObject name, then builds a parameterised SqlCommand on a fresh connection from
 * Conexion. On success it stores the client id in PlayerPrefs under idCliente and loads the Dentro
 * scene, where other classes read that id. Registration picks the next id itself by scanning the
 * table through codigo before inserting.
 */
using UnityEngine;
using System.Data.SqlClient;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CRUD_Comenzar : MonoBehaviour
{
    [Header("Iniciar Sesion")]
    InputField Correo, Contra;
    private Text error;
    private int ids;

    [Header("Registrarse")]
    InputField nombre, apellido, dui, nit,correo, contra,  respuesta1, respuesta2, telefono;
    Dropdown pregunta1, pregunta2;
    Toggle corporativo;
    private byte corp;
    SqlCommand cmd;

    Conexion conex = new Conexion();

	/// <summary>
	/// Returns the largest value in the first column of cliente, or 0 when the table is empty or
	/// the query fails; for ids 3, 7 and 5 it returns 7. ExecuteScalar only checks that some row
	/// exists before all rows are read.
	/// </summary>
	public int codigo(){
		int id = 0;
		string sql = "select * from cliente";
		cmd = new SqlCommand (sql, conex.conexion ());
		try
		{
			if (cmd.ExecuteScalar () != null) {
				SqlDataReader item = cmd.ExecuteReader ();
				while (item.Read ()) {
					id = System.Math.Max (id, int.Parse (item[0].ToString ()));
				}
				UnityEngine.Debug.Log ("correct...");
			}
			print(id);
			return id;
		}
		catch (SqlException e) 
		{
			Debug.LogWarning (e);
			return 0;
		} 
	}
    /// <summary>
    /// Binds the registration widgets by scene object name at the start of each registrarse call,
    /// so the form must be present in the scene then.
    /// </summary>
    public void llenado1()
    {
        nombre = GameObject.Find("input_nombre").GetComponent<InputField>();
        apellido = GameObject.Find("input_apellido").GetComponent<InputField>();
        dui = GameObject.Find("input_dui").GetComponent<InputField>();
        nit = GameObject.Find("input_nit").GetComponent<InputField>();
        correo = GameObject.Find("input_correos").GetComponent<InputField>();
        contra = GameObject.Find("input_contraseña").GetComponent<InputField>();
        pregunta1 = GameObject.Find("pregunta1").GetComponent<Dropdown>();
        respuesta1 = GameObject.Find("respuesta1").GetComponent<InputField>();
        pregunta2 = GameObject.Find("pregunta2").GetComponent<Dropdown>();
        respuesta2 = GameObject.Find("respuesta2").GetComponent<InputField>();
        telefono = GameObject.Find("input_telefono").GetComponent<InputField>();
        corporativo = GameObject.Find("toggle_corp").GetComponent<Toggle>();
        
    }
    public void llenado2()
    {
        error = GameObject.Find("Error").GetComponent<Text>();
        Correo = GameObject.Find("input_correo").GetComponent<InputField>();
        Contra = GameObject.Find("input_contra").GetComponent<InputField>();
    }

    public void registrarse()
    {
        llenado1();

        if (corporativo.isOn == true)
        {
            corp = 1;
        }
        else
        {
            corp = 0;
        }

        // Values are matched to the cliente columns by position, since no column names are given;
        // the date comes from the server, and the password is encrypted there.
        string sql = "insert into cliente values(@id,@nombre,@apellido,@corp,@dui,@nit,@correo,@pregunta1,@pregunta2,@telefono,@respuesta1,@respuesta2, getDate(),Encryptbypassphrase('<passphrase>',@contra))";
        // The id is the current maximum plus one, e.g. 7 gives 8; codigo opens its own connection,
        // which the next conexion call closes.
        int nuevoId = codigo()+1;
        int numDui, numNit;
        // DUI and NIT must both parse as int, or nothing is written; e.g. "12 34" is rejected.
        if (!int.TryParse(dui.text, out numDui) || !int.TryParse(nit.text, out numNit))
        {
            Debug.Log("No ingresado...");
            return;
        }
        cmd = conex.conexion().CreateCommand();
        cmd.CommandText = sql;
        cmd.Parameters.AddWithValue("@id", nuevoId);
        cmd.Parameters.AddWithValue("@nombre", nombre.text);
        cmd.Parameters.AddWithValue("@apellido", apellido.text);
        cmd.Parameters.AddWithValue("@corp", corp);
        cmd.Parameters.AddWithValue("@dui", numDui);
        cmd.Parameters.AddWithValue("@nit", numNit);
        cmd.Parameters.AddWithValue("@correo", correo.text);
        cmd.Parameters.AddWithValue("@pregunta1", pregunta1.options[pregunta1.value].text);
        cmd.Parameters.AddWithValue("@pregunta2", pregunta2.options[pregunta2.value].text);
        cmd.Parameters.AddWithValue("@telefono", telefono.text);
        cmd.Parameters.AddWithValue("@respuesta1", respuesta1.text);
        cmd.Parameters.AddWithValue("@respuesta2", respuesta2.text);
        cmd.Parameters.AddWithValue("@contra", contra.text);
        try
        {
            // An INSERT returns no result set, so a null scalar means the row was added.
            if (cmd.ExecuteScalar() == null)
            {
                Debug.Log("Ingresado...");
				PlayerPrefs.SetInt ("idCliente", nuevoId);
				SceneManager.LoadScene ("Dentro");
            }
            else
            {
                Debug.Log("No ingresado...");
            }
        }
        catch (SqlException e)
        {
            Debug.LogWarning(e);
        }
    }
    public void Entrar_sistema()
    {
        llenado2();

        string sql = "select dbo.verificar (@correo,@contra)";

        cmd = new SqlCommand(sql, conex.conexion());
        cmd.Parameters.AddWithValue("@correo", Correo.text);
        cmd.Parameters.AddWithValue("@contra", Contra.text);
        try
        {
            if (cmd.ExecuteScalar() != null)
            {
                SqlDataReader item = cmd.ExecuteReader();
                while (item.Read())
                {
					// The verificar result is read as a client id: any non-zero value logs the
					// user in, and 0 shows the wrong-credentials message.
					if (int.Parse (item[0].ToString ()) != 0) {
						ids = int.Parse(item[0].ToString());
						UnityEngine.Debug.Log ("correct...");
						PlayerPrefs.SetInt ("idCliente", ids);
						SceneManager.LoadScene ("Dentro");
					} else {
						error.text = "Usuario y/o contraseña es incorrecto";
					}
                }
            }
            else{
                error.text = "Algo salio mal";
            }
        }
        catch (SqlException e)
        {
            Debug.LogWarning(e);
        }
    }
}
