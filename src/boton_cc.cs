using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class boton_cc : MonoBehaviour
{
    public InputField contra;
    public InputField repetir;
    CRUD_Cc crud = new CRUD_Cc();
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void salir()
    {
        SceneManager.LoadScene("Comenzar");
    }

    /// <summary>
    /// Saves the new password only when both fields match. Otherwise nothing happens and the scene
    /// stays.
    /// </summary>
    public void cambiar()
    {
        if (contra.text == repetir.text)
        {
            crud.actualizar(contra.text);
            SceneManager.LoadScene("Comenzar");
        }
    }

}
