// The start: does Unity's part for the scripts in src/. It builds each scene in code, as its scene file
// would lay it out, starts in Comenzar and reads commands from standard input (README.md), running one
// frame after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public static class Ejemplo
{
    /// <summary>
    /// Option texts given to both pregunta dropdowns, in this order. A dropdown's value is an index
    /// into them, so "set pregunta1 1" selects "¿Ciudad donde nació?".
    /// </summary>
    static readonly string[] preguntas = { "¿Nombre de su primera mascota?", "¿Ciudad donde nació?", "¿Comida favorita?" };

    public static void Main()
    {
        // Every scene that src/ may load must be registered here before Motor.Comenzar. A name
        // missing from escenas is only reported as not loaded, and the current scene stays.
        Motor.escenas["Comenzar"] = Comenzar;
        Motor.escenas["Recuperar"] = Recuperar;
        Motor.escenas["Cambiar_contra"] = Cambiar_contra;
        Motor.escenas["Dentro"] = Dentro;
        Motor.escenas["Productos"] = Productos;
        Motor.escenas["ConstruirPC"] = ConstruirPC;
        Motor.escenas["Chat"] = Chat;
        Motor.Comenzar("Comenzar");
        string linea;
        // Reads until the end of input. Each line is one command followed by one frame, so a scene
        // asked for by a command is built, and its first frame run, before the next line is read.
        while ((linea = Console.ReadLine()) != null)
        {
            // Splitting with a limit of three keeps spaces in the value: "set input_nombre Ana
            // María" gives set, input_nombre and "Ana María". Proteger prints any exception from a
            // command, such as an unknown object, and the loop goes on.
            Motor.Proteger(() => Comando(linea.Trim().Split(' ', 3)));
            Motor.Fotograma();
        }
    }

    static void Comando(string[] partes)
    {
        string resto = partes.Length > 2 ? partes[2] : "";
        switch (partes[0])
        {
            case "show":
                Console.WriteLine(Motor.escena);
                // Active objects print in creation order, after the scene name. An object with
                // none of the four UI components shows its name alone, and line breaks in a value
                // print as \n so each object keeps one line.
                foreach (var o in Motor.Objetos.Where(o => o.activeInHierarchy))
                {
                    string valor = Valor(o);
                    Console.WriteLine(valor == null ? o.name : o.name + ": " + valor.Replace("\n", "\\n"));
                }
                break;
            case "set":
                // Components are tried in the order InputField, Text, Toggle, Dropdown, as in
                // Valor. A toggle is on only for the exact value "on", and a dropdown takes an
                // index that is not checked against its options here.
                var objeto = Activo(partes[1]);
                if (objeto.GetComponent<InputField>() is InputField campo) campo.text = resto;
                else if (objeto.GetComponent<Text>() is Text texto) texto.text = resto;
                else if (objeto.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = resto == "on";
                else objeto.GetComponent<Dropdown>().value = int.Parse(resto);
                break;
            case "call":
                // Type.Method names the first component in the scene whose class has that name. A
                // method with one parameter gets the rest of the line as a string, so "call
                // Botones.Entrar_sistema Dentro" passes "Dentro"; any other method gets no
                // arguments.
                string[] nombre = partes[1].Split('.');
                var componente = Motor.Componentes.FirstOrDefault(c => c.GetType().Name == nombre[0])
                    ?? throw new ArgumentException("no " + nombre[0] + " in the scene");
                var metodo = componente.GetType().GetMethod(nombre[1]) ?? throw new ArgumentException("no method " + partes[1]);
                metodo.Invoke(componente, metodo.GetParameters().Length == 1 ? new object[] { resto } : null);
                break;
            case "click":
                Activo(partes[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "key":
                // The key counts as pressed only in the frame that runs after this command, since
                // Fotograma clears the keys at its end.
                Motor.Pulsar(Enum.Parse<KeyCode>(partes[1]));
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + partes[0]);
                break;
        }
    }

    /// <summary>
    /// Only active objects are found, so a field inside a hidden panel cannot be set or clicked
    /// until its panel is shown.
    /// </summary>
    static GameObject Activo(string nombre) => GameObject.Find(nombre) ?? throw new ArgumentException("no active object " + nombre);

    static string Valor(GameObject o)
    {
        if (o.GetComponent<InputField>() is InputField campo) return campo.text;
        if (o.GetComponent<Text>() is Text texto) return texto.text;
        if (o.GetComponent<Toggle>() is Toggle toggle) return toggle.isOn ? "on" : "off";
        if (o.GetComponent<Dropdown>() is Dropdown lista) return lista.options[lista.value].text;
        return null;
    }

    /// <summary>
    /// The GameObject constructor adds the object to Motor's list, so the order of these calls is
    /// the order that show prints.
    /// </summary>
    static GameObject Objeto(string nombre, GameObject padre = null)
    {
        var o = new GameObject(nombre);
        if (padre != null) o.transform.SetParent(padre.transform);
        return o;
    }

    static T Con<T>(string nombre, GameObject padre = null) where T : Component, new() => Objeto(nombre, padre).AddComponent<T>();

    /// <summary>
    /// The panels are siblings of Botones, not its children, and the named fields sit under them.
    /// Hiding a panel therefore hides its fields from show, set and click.
    /// </summary>
    static void Comenzar()
    {
        var botones = Con<Botones>("Botones");
        botones.I = Objeto("I");
        botones.R = Objeto("R");
        foreach (string n in "input_nombre input_apellido input_dui input_nit input_correos input_contraseña pregunta1 respuesta1 pregunta2 respuesta2 input_telefono".Split(' '))
        {
            if (n.StartsWith("pregunta")) Con<Dropdown>(n, botones.R).options = preguntas.Select(p => new Dropdown.OptionData(p)).ToList();
            else Con<InputField>(n, botones.R);
        }
        Con<Toggle>("toggle_corp", botones.R);
        botones.B = Objeto("B");
        botones.politicas = Con<Toggle>("politicas", botones.B);
        botones.S = Objeto("S");
        Con<InputField>("input_correo", botones.S);
        Con<InputField>("input_contra", botones.S);
        Con<Text>("Error", botones.S);
        botones.A = Objeto("A");
    }

    static void Recuperar()
    {
        var botones = Con<botones_contra>("botones_contra");
        botones.A = Objeto("A");
        Con<InputField>("input_correo", botones.A);
        botones.error = Con<Text>("error");
        Con<Text>("pre1");
        Con<Text>("pre2");
        botones.res1 = Con<InputField>("input_resp1");
        botones.res2 = Con<InputField>("input_resp2");
    }

    static void Cambiar_contra()
    {
        var boton = Con<boton_cc>("boton_cc");
        boton.contra = Con<InputField>("contra");
        boton.repetir = Con<InputField>("repetir");
    }

    static void Dentro()
    {
        var ajustes = Con<dentro_ajustes>("dentro_ajustes");
        ajustes.N = Objeto("N");
        ajustes.A = Objeto("A");
        foreach (string n in "input_nombre input_apellido input_dui input_nit input_correo input_telefono".Split(' ')) Con<InputField>(n, ajustes.A);
        Con<Toggle>("toggle_corp", ajustes.A);
        ajustes.B_A = Objeto("B_A");
    }

    static void Productos()
    {
        var lista = Con<productos>("productos");
        lista.canvas = Con<RectTransform>("canvas").gameObject;
        lista.palabra = Con<InputField>("palabra");
        lista.pro = Objeto("pro");
        lista.prod = Con<Text>("prod", lista.pro);
        lista.Total = Con<Text>("Total", lista.pro);
    }

    static void ConstruirPC()
    {
        var construir = Con<ConstruirPC>("ConstruirPC");
        construir.canvas = Con<RectTransform>("canvas").gameObject;
        construir.P = Objeto("P");
        construir.p = Con<Text>("p", construir.P);
        construir.prod = Con<InputField>("prod");
    }

    static void Chat()
    {
        Con<Text>("chat");
        Con<InputField>("input");
        Con<Text>("escribiendo");
        // btn_chat sits on the NetworkManager's own object and is given the manager. The player
        // object starts inactive; StartHost or StartClient activate it as the local player, and
        // StopHost hides it again.
        var manager = Con<NetworkManager>("NetworkManager");
        manager.gameObject.AddComponent<btn_chat>().manager = manager;
        manager.playerPrefab = Con<chat>("jugador").gameObject;
        manager.playerPrefab.SetActive(false);
        Con<boton>("boton");
    }
}
