/*
 * Sets a new password for the client whose id is kept in PlayerPrefs, encrypted by the database
 * with EncryptByPassPhrase.
 */
using UnityEngine;
using System.Data.SqlClient;

public class CRUD_Cc : MonoBehaviour {
	SqlCommand cmd;
	private int id;
	Conexion conex = new Conexion();
public void actualizar(string contra){
	id=PlayerPrefs.GetInt ("idCliente",0);
	string sql = "update cliente set contra = Encryptbypassphrase('<passphrase>',@contra) where idCliente = @id";
		cmd=conex.conexion().CreateCommand();
		cmd.CommandText= sql;
		cmd.Parameters.AddWithValue("@contra", contra);
		cmd.Parameters.AddWithValue("@id", id);
		try{
			// An UPDATE returns no result set, so ExecuteScalar yields null, and that is read as
			// success.
			if (cmd.ExecuteScalar()==null) {
				Debug.Log("Actualizado...");
			}
			else{
				Debug.Log("No ingresado...");
			}
		}catch(SqlException e){
			Debug.LogWarning(e);
		}
	}
}
