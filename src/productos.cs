/*
 * Shows a shop grid on a Unity canvas. product queries inventory rows whose category has
 * visualizacion_3D = 0 and lays each out as a tile of four objects in two columns, and buscar
 * reloads only the names that start with the search text. Clicking a tile's button adds its label
 * to a numbered cart list and its price to a running total. eliminar must run before product,
 * since it destroys the last load's tiles using the names in valu and the count ca, which product
 * resets. The cart list and total keep growing across searches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Data.SqlClient;
using UnityEngine.SceneManagement;

public class productos : MonoBehaviour
{
    public Sprite sp;
    public GameObject canvas;
    GameObject nombre;
    Conexion conex = new Conexion();

    SqlCommand cmd;
    /// <summary>
    /// Tile id for each loaded row, filled from index 1 because ca is incremented before each
    /// store.
    /// </summary>
    string[] valu = new string[10000];

    public InputField palabra;
    string sql;
    public int prueba;
    int can;
    int ca;

    [Header("Carrito")]
    public GameObject pro;
    public Text prod;
    /// <summary>
    /// 0 until the first load has sized the layout, then 1, so the canvas is stretched only once.
    /// </summary>
    int num;
    double total;
    public Text Total;
    string[] pd;
    /// <summary>
    /// Number of items added to the cart; it numbers each cart line.
    /// </summary>
    int e;

    int san;

    /// <summary>
    /// fx is the tile column x, -119 for the first tile of a row and 123 for the second; sx is the
    /// horizontal scale of every tile object.
    /// </summary>
    public float fx = -119f;
    public float sx = 2;
    public float rr = 1;

    /// <summary>
    /// fy is the current row's y, lowered by ry after each full row, and sy is the vertical tile
    /// scale; product resets them before each load.
    /// </summary>
    public float fy = 150f;
    public float ry = 250;
    public float sy = 2;
    // Start is called before the first frame update
    void Start()
    {
        // Loads every listed product with no filter and hides the cart panel.
        product(string.Empty, 0);
        pro.SetActive(false);
        prod.text = null;
    }

    public void product(string names, int sub)
    {
        fy = 150f;
        ry = 250f;
        sy = 2;
        can = 0;
        ca = 0;
        san = 0;
        // Counts the same rows the unfiltered listing shows, to size the layout before any tile is
        // made.
        string san1 = "select inventario.idInventario,nombreProducto,nombreProveedor,nombreCategoria, PrecioCompra, porcentajeGanacia,cantidad, impuestos from " +
           "producto,categoriaProducto,proveedor,inventario where proveedor.idProveedor= producto.idProveedor AND " +
           "categoriaProducto.idCategoria = producto.idCategoria AND producto.idProducto = inventario.idProductos AND categoriaProducto.visualizacion_3D=0";

        cmd = new SqlCommand(san1, conex.conexion());
        try
        {
            SqlDataReader leer1 = cmd.ExecuteReader();

            while (leer1.Read())
            {
                san++;
                // With 7 rows, row 5 sets fy -75, ry 150 and sy 1.25, and row 7 gives fy -85, ry
                // 125 and sy 1.0.
                if (san == 5)
                {
                    fy = -75;
                    ry = 150f;
                    sy = 1.25f;
                }
                if (san > 4)
                {
                    if (san > 6)
                    {
                        fy -= 10f;
                        ry -= 25f;
                        sy -= 0.25f;
                    }
                    // On the first load only, each row past the fourth stretches the canvas height
                    // by 0.5, so 7 rows add 1.5; later searches keep that size even when they
                    // return fewer rows.
                    if (num == 0)
                    {
                        canvas.GetComponent<RectTransform>().localScale += new Vector3(0f, 0.5f, 0f);
                    }
                }
            }


        }
        catch (SqlException e)
        {
            Debug.LogWarning(e.ToString());
        }

        num = 1;


        // sub 0 lists everything shown in the grid; sub 1 also keeps only names that start with
        // @nombre.
        switch (sub)
        {
            case 0:
                sql = "select inventario.idInventario,nombreProducto,nombreProveedor,nombreCategoria, PrecioCompra, porcentajeGanacia,cantidad, impuestos from " +
                "producto,categoriaProducto,proveedor,inventario where proveedor.idProveedor= producto.idProveedor AND " +
                "categoriaProducto.idCategoria = producto.idCategoria AND producto.idProducto = inventario.idProductos AND categoriaProducto.visualizacion_3D=0";

                break;
            case 1:
                sql = "select inventario.idInventario,nombreProducto,nombreProveedor,nombreCategoria, PrecioCompra, porcentajeGanacia,cantidad, impuestos from " +
                "producto,categoriaProducto,proveedor,inventario where proveedor.idProveedor= producto.idProveedor AND " +
                "categoriaProducto.idCategoria = producto.idCategoria AND producto.idProducto = inventario.idProductos AND categoriaProducto.visualizacion_3D=0 AND producto.nombreProducto LIKE @nombre + '%'";

                break;

        }
        cmd = new SqlCommand(sql, conex.conexion());
        // A null names becomes an empty string, which in the prefix filter matches every name.
        cmd.Parameters.AddWithValue("@nombre", names ?? string.Empty);
        try
        {
            SqlDataReader leer = cmd.ExecuteReader();

            while (leer.Read())
            {
                can++;
                ca++;
                valu[ca] = leer[0].ToString();
                if (can == 1)
                {
                    fx = -119f;
                }

                if (can == 2)
                {
                    fx = 123;
                }

                // Four objects per tile, named by the inventory id plus suffix 1 to 4: background,
                // name at the top, PrecioCompra at the bottom, and the button.
                objecto1(leer[0].ToString() + "1", fx, fy, sy);
                objecto2(leer[0].ToString() + "2", fx, fy, leer[1].ToString(), sy);
                objecto3(leer[0].ToString() + "3", fx, fy, leer[4].ToString(), sy);
                objecto4(leer[0].ToString() + "4", fx, fy, leer[1].ToString(), leer[4].ToString(), sy);
                // After the second tile the row is full, so the next row starts ry lower.
                if (can == 2)
                {
                    fy -= ry;
                    can = 0;
                }
            }

        }
        catch (SqlException e)
        {
            Debug.LogWarning(e.ToString());
        }

    }

    public void objecto1(string ngo, float x, float y, float sy)
    {
        GameObject newGO = new GameObject(ngo);
        newGO.transform.SetParent(canvas.transform);
        RectTransform rect = newGO.AddComponent<RectTransform>();
        rect.localScale = new Vector3(sx, sy, 0f);
        rect.localPosition = new Vector3(x, y, 0f);

        newGO.AddComponent<Image>();
    }

    public void objecto2(string ngo, float x, float y, string texto, float sy)
    {
        GameObject newGO = new GameObject(ngo);
        newGO.transform.SetParent(canvas.transform);
        RectTransform rect = newGO.AddComponent<RectTransform>();
        rect.localScale = new Vector3(sx, sy, 0f);
        rect.localPosition = new Vector3(x, y, 0f); // Set the position of your text

        Text myText = newGO.AddComponent<Text>();
        myText.text = texto;
        myText.color = Color.black;
        myText.alignment = TextAnchor.UpperCenter;

        Font ArialFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        myText.font = ArialFont;
        myText.material = ArialFont.material;
    }

    public void objecto3(string ngo, float x, float y, string texto, float sy)
    {
        GameObject newGO = new GameObject(ngo);
        newGO.transform.SetParent(canvas.transform);
        RectTransform rect = newGO.AddComponent<RectTransform>();
        rect.localScale = new Vector3(sx, sy, 0f);
        rect.localPosition = new Vector3(x, y, 0f); // Set the position of your text

        Text myText = newGO.AddComponent<Text>();
        myText.text = texto;
        myText.color = Color.black;
        myText.alignment = TextAnchor.LowerCenter;

        Font ArialFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        myText.font = ArialFont;
        myText.material = ArialFont.material;
    }

    /// <summary>
    /// The label joins name and price, so a name X priced 250 reads "X -- $250", and that full
    /// label is what goes into the cart list.
    /// </summary>
    public void objecto4(string ngo, float x, float y, string nombre, string precio, float sy)
    {
        GameObject newGO = new GameObject(ngo);
        newGO.transform.SetParent(canvas.transform);
        RectTransform rect = newGO.AddComponent<RectTransform>();
        rect.localScale = new Vector3(sx, sy, 0f);
        rect.localPosition = new Vector3(x, y, 0f); // Set the position of your text
        Text myText = newGO.AddComponent<Text>();
        myText.text = nombre + " -- $" + precio;
        myText.color = Color.white;
        myText.alignment = TextAnchor.MiddleCenter;

        Font ArialFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        myText.font = ArialFont;
        myText.material = ArialFont.material;

        Button button = newGO.AddComponent<Button>();
        button.interactable = true;
        button.onClick.AddListener(() => elegir(myText.text));//agrega el listener
        button.onClick.AddListener(() => preci(precio));//agrega el listener
    }

    /// <summary>
    /// Destroys all four objects of each tile from the last load by rebuilding their names from
    /// valu[1..ca].
    /// </summary>
    public void eliminar()
    {
        for (int j = 1; j <= ca; j++)
        {
            for (int i = 1; i < 5; i++)
            {
                nombre = GameObject.Find(valu[j] + i);
                Destroy(nombre, 0.0f);
            }
        }
    }

    public void preci(string text)
    {
        // Parsed with the current culture's number format; adding 250 and then 99.5 makes Total
        // show 349.5.
        total += double.Parse(text);
        Total.text = string.Empty + total;
    }

    public void elegir(string text)
    {
        // e is incremented first, so the first cart line is numbered 1.
        e++;
        prod.text += e + "- " + text + "\n";
    }

    public void buscar()
    {
        // Clears the old tiles while ca still holds the last load's count, then reloads with the
        // prefix filter.
        eliminar();
        product(palabra.text, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void compras1()
    {
        // compras1 shows the cart panel and compras2 hides it; neither clears the cart.
        pro.SetActive(true);
    }
    public void compras2()
    {
        pro.SetActive(false);
    }

    public void atras()
    {
        // Returns to the Dentro scene.
        SceneManager.LoadScene("Dentro");
    }
}
