/*
 * Runs password recovery in two steps. correo checks the email through recu and, when the returned
 * id is nonzero, keeps that id and both stored answers and hides panel A. recuperar then compares
 * the typed answers and, on a match, saves the id under idCliente and opens Cambiar_contra.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class botones_contra : MonoBehaviour
{
    CRUD_Recuperar recu = new CRUD_Recuperar();

    [Header("Recuperar")]
    public GameObject A;
    public Text error;

    public InputField res1;
    public InputField res2;

    string rep1;
    string rep2;

    int id;
    // Start is called before the first frame update
    void Start()
    {
        A.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void correo()
    {
        if (recu.verificar_correo() != 0)
        {
            id = recu.verificar_correo();
            rep1 = recu.resp1();
            rep2 = recu.resp2();

            A.SetActive(false);

        }
        else
        {
            error.text = "Correo no";
        }
    }

    public void recuperar()
    {
        if (res1.text == rep1 && res2.text == rep2)
        {
            PlayerPrefs.SetInt("idCliente", id);
            SceneManager.LoadScene("Cambiar_contra");
        }
    }
}
