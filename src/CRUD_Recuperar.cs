/*
 * Supports password recovery by e-mail: verificar_correo finds the client and shows its two
 * security questions, and resp1 and resp2 return the stored answers for that e-mail. Each method
 * rebinds the widgets and runs its own query on a new connection, keyed on the typed e-mail.
 */
using UnityEngine;
using System.Data.SqlClient;
using UnityEngine.UI;

public class CRUD_Recuperar : MonoBehaviour
{
    SqlCommand cmd;
    private int id;
    InputField correo,respuesta1,respuesta2;
    Text pregunta1, pregunta2;
    string resp;
    Conexion conex = new Conexion();

    public void llenado()
    {
        correo = GameObject.Find("input_correo").GetComponent<InputField>();
        
        pregunta1 = GameObject.Find("pre1").GetComponent<Text>();
        pregunta2 = GameObject.Find("pre2").GetComponent<Text>();
        respuesta1 = GameObject.Find("input_resp1").GetComponent<InputField>();
        respuesta2 = GameObject.Find("input_resp2").GetComponent<InputField>();
    }

    public int verificar_correo()
    {
        // Reset first so an unknown e-mail returns 0; if several rows match, the last one read
        // wins.
        id = 0;
        llenado();
        string sql = "Select idCliente, preguntaSeguridad1,preguntaSeguridad2 from cliente where correoElectronico = @correo";
        cmd = new SqlCommand(sql, conex.conexion());
        cmd.Parameters.AddWithValue("@correo", correo.text);

        try{
            SqlDataReader item = cmd.ExecuteReader();
            while (item.Read())
            {
                id = int.Parse(item[0].ToString());
                pregunta1.text = item[1].ToString();
                pregunta2.text = item[2].ToString();
            }
        }
        catch (SqlException e)
        {
            Debug.LogWarning(e);
        }

        return id;
    }
    
    /// <summary>
    /// If no row matches, resp keeps its previous value, null on the first call, because the field
    /// is not cleared here.
    /// </summary>
    public string resp1()
    {

        llenado();
        string sql = "Select RespuestaSeguridad1 from cliente where correoElectronico = @correo";
        cmd = new SqlCommand(sql, conex.conexion());
        cmd.Parameters.AddWithValue("@correo", correo.text);

        try{
            SqlDataReader item = cmd.ExecuteReader();
            while (item.Read())
            {
                resp= item[0].ToString();
            }
        }
        catch (SqlException e)
        {
            Debug.LogWarning(e);
        }

        return resp;
    }

    /// <summary>
    /// Works like resp1 for the second answer and shares the resp field, so a call with an unknown
    /// e-mail can return the answer left by resp1.
    /// </summary>
    public string resp2()
    {
        llenado();
        string sql = "Select RespuestaSeguridad2 from cliente where correoElectronico = @correo";
        cmd = new SqlCommand(sql, conex.conexion());
        cmd.Parameters.AddWithValue("@correo", correo.text);

        try{
            SqlDataReader item = cmd.ExecuteReader();
            while (item.Read())
            {
                resp = item[0].ToString();
            }
        }
        catch (SqlException e)
        {
            Debug.LogWarning(e);
        }

        return resp;
    }

}
