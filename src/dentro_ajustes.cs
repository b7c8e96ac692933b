/*
 * Switches the Dentro scene between the main panel N and the settings panel A, calling
 * crud.datos_conectado when settings open and crud.actualizar on Actualizar; the other methods
 * load scenes by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class dentro_ajustes : MonoBehaviour
{
    [Header("Scene_1")]
    public GameObject N;
    public GameObject A;
    public GameObject B_A;

    CRUD_Dentro crud = new CRUD_Dentro();
    Conexion conex = new Conexion();
    // Start is called before the first frame update
    void Start()
    {
        N.SetActive(true);
        A.SetActive(false);
        B_A.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Ajustes()
    {
        N.SetActive(false);
        A.SetActive(true);
        B_A.SetActive(true);
        crud.datos_conectado();
    }

    public void menu()
    {
        // B_A stays active on return to the menu; only Start and Ajustes change it.
        N.SetActive(true);
        A.SetActive(false);
    }

    public void Recuperar_contra(string namescene)
    {
        SceneManager.LoadScene(namescene);
    }

    public void Actualizar()
    {
        crud.actualizar();
                
    }

    public void productos(string name)
    {
        SceneManager.LoadScene(name);
    }

}
