/*
 * Loads and edits the profile of the client whose id is stored in PlayerPrefs under idCliente.
 * Both public methods first rebind the form widgets by name and reread that id, so the values
 * shown and saved belong to the current session. After a successful update, the form is refilled
 * from the database.
 */
using UnityEngine;
using System.Data.SqlClient;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CRUD_Dentro : MonoBehaviour {
    SqlCommand cmd;
    [Header("ajustes")]
    private int id;
    InputField nombre, apellido, dui, nit , correo,  telefono;
    Toggle corp;
    private byte cor;
    Conexion conex = new Conexion();
	// Use this for initialization
	void Start () {
	    
	}
    
    public void llenado()
    {
        // Defaults to 0 when no id has been stored.
        id = PlayerPrefs.GetInt("idCliente", 0);
        nombre = GameObject.Find("input_nombre").GetComponent<InputField>();
        apellido = GameObject.Find("input_apellido").GetComponent<InputField>();
        dui = GameObject.Find("input_dui").GetComponent<InputField>();
        nit = GameObject.Find("input_nit").GetComponent<InputField>();
        correo = GameObject.Find("input_correo").GetComponent<InputField>();
        telefono = GameObject.Find("input_telefono").GetComponent<InputField>();
        corp = GameObject.Find("toggle_corp").GetComponent<Toggle>();
    }

	public void datos_conectado()
    {
		llenado ();

		string sql = "Select nombre,apellido,DUI,nit,correoElectronico,telefono,corporativo from cliente where idCliente = @id";
		cmd = new SqlCommand (sql, conex.conexion ());
		cmd.Parameters.AddWithValue("@id", id);
		try{
			// With no matching row, the loop never runs and the form keeps its current text.
			SqlDataReader item = cmd.ExecuteReader ();
			while (item.Read ()) {
				nombre.text = item [0].ToString ();
				apellido.text = item [1].ToString ();
				dui.text = item [2].ToString ();
				nit.text = item [3].ToString ();
                correo.text = item [4].ToString ();
                telefono.text = item [5].ToString ();
                // bool.Parse accepts only "True" or "False" text, ignoring case; any other value
                // throws FormatException, which the SqlException handler does not catch.
                if(bool.Parse(item[6].ToString()) == false)
                {
                    corp.isOn = false;
                }
                else
                {
                    corp.isOn = true;
                }
			}
		}catch(SqlException e){
			Debug.LogWarning(e);
		}
	}
    
    public void actualizar()
    {
        llenado();
        
        if (corp.isOn == true)
        {
            cor = 1;
        }
        else{
            cor = 0;
        }

        string sql = "Update cliente set nombre=@nombre, apellido=@apellido, dui=@dui, nit=@nit, correoElectronico=@correo,telefono=@telefono,corporativo=@corporativo where idCliente=@id";
		cmd = conex.conexion ().CreateCommand ();
		cmd.CommandText= sql;
		cmd.Parameters.AddWithValue("@nombre", nombre.text);
		cmd.Parameters.AddWithValue("@apellido", apellido.text);
		// Unlike registration, dui and nit are sent here as text, with no int check.
		cmd.Parameters.AddWithValue("@dui", dui.text);
		cmd.Parameters.AddWithValue("@nit", nit.text);
		cmd.Parameters.AddWithValue("@correo", correo.text);
		cmd.Parameters.AddWithValue("@telefono", telefono.text);
		cmd.Parameters.AddWithValue("@corporativo", cor);
		cmd.Parameters.AddWithValue("@id", id);
        try
        {
            // An UPDATE yields no result set, so null from ExecuteScalar counts as success;
            // datos_conectado then opens a new connection, closing this one.
            if(cmd.ExecuteScalar() == null)
			{
                Debug.Log("Actualizado...");
                datos_conectado();
            }
            else
			{
                Debug.Log("No ingresado...");
            }
        }
		catch(SqlException e)
		{
            Debug.LogWarning(e);
        }
    }
}
