using UnityEngine;
using System.Data.SqlClient;

public class Conexion : MonoBehaviour {
    /// <summary>
    /// The CONEXION environment variable, when set, replaces the built-in connection string.
    /// </summary>
    public string _conString = System.Environment.GetEnvironmentVariable("CONEXION") ?? "Data Source =  den1.mssql6.gear.host,1433;user id=<db_user>;password=<db_password>;Initial Catalog=<db_name>;";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	SqlConnection con;

	// Cierra la conexión entregada antes, con su lector: quien la pidió ya no la usa.
	public SqlConnection conexion(){
		if (con != null) con.Close ();
		con = new SqlConnection (_conString);
		try {
			con.Open();
			Debug.Log("Conectado");
			return con;
		}catch(SqlException e){
			Debug.LogWarning(e);
			// Callers get null when opening fails; the previous connection is already closed by
			// then.
			return null;
		}
	}
}
