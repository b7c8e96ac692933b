// Each job run through the example, as a user types its commands, against the SQL Server stand-in
// (stubs/sqlserver.sh sets CONEXION). Each test registers a client of its own.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each Correr runs Main from the start, and Motor.Comenzar clears objects, PlayerPrefs, keys and
/// network state, so runs share only the database. Tests run one at a time because Console input
/// and output are swapped for the whole process.
/// </summary>
public class TrabajosTests
{
    static string Correr(params string[] comandos)
    {
        Assert.NotNull(Environment.GetEnvironmentVariable("CONEXION"));
        var salida = new StringWriter();
        // The commands become one input with one line each. Main returns when the input is used
        // up, so everything printed in the run, scene changes and errors included, comes back as
        // one string.
        Console.SetIn(new StringReader(string.Join("\n", comandos)));
        Console.SetOut(salida);
        Ejemplo.Main();
        return salida.ToString();
    }

    /// <summary>
    /// Format N gives 32 hex digits with no hyphens, so each call yields an address that no earlier
    /// run has registered.
    /// </summary>
    static string NuevoCorreo() => Guid.NewGuid().ToString("N") + "@correo.com";

    /// <summary>
    /// Registers from the start scene. pregunta1 1 and pregunta2 2 pick "¿Ciudad donde nació?" and
    /// "¿Comida favorita?", answered Santa Ana and pupusas, which the Recuperar test gives back
    /// later. politicas is on or off as the caller asks.
    /// </summary>
    static string[] Registro(string correo, string politicas) => new[]
    {
        "call Botones.registrarse", "set input_nombre Ana", "set input_apellido López", "set input_dui 12345678",
        "set input_nit 87654321", "set input_correos " + correo, "set input_contraseña secreta", "set pregunta1 1",
        "set respuesta1 Santa Ana", "set pregunta2 2", "set respuesta2 pupusas", "set input_telefono 7777-1234",
        "set toggle_corp on", "set politicas " + politicas, "call Botones.Registrase_sistema",
    };

    /// <summary>
    /// Logs in from the start scene and ends with show, so the output tells whether Dentro was
    /// reached or the S panel stayed with its error.
    /// </summary>
    static string[] Entrar(string correo, string contra) => new[]
    {
        "call Botones.cuenta_existente", "set input_correo " + correo, "set input_contra " + contra, "call Botones.Entrar_sistema Dentro", "show",
    };

    static string[] Y(params object[] partes)
    {
        var comandos = new System.Collections.Generic.List<string>();
        foreach (var p in partes)
            if (p is string[] varios) comandos.AddRange(varios); else comandos.Add((string)p);
        return comandos.ToArray();
    }

    [Fact]
    public void Inicio_muestra_y_oculta_los_paneles()
    {
        string salida = Correr("call Botones.registrarse", "show", "call Botones.cuenta_existente", "show", "call Botones.atras", "show");
        // After registrarse only panel R is shown: the scene name, then Botones without a value,
        // then R and its fields in creation order.
        Assert.StartsWith("Comenzar\nBotones\nR\ninput_nombre: \n", salida);
        Assert.Contains("toggle_corp: off\nB\npoliticas: off\nA\nComenzar\nBotones\nS\ninput_correo: \ninput_contra: \nError: \nA\nComenzar\n", salida);
        Assert.EndsWith("Comenzar\nBotones\nI\n", salida);
    }

    [Fact]
    public void Registro_guarda_al_cliente_y_entra_como_el_solo_con_las_politicas()
    {
        string correo = NuevoCorreo();
        // Neither attempt leaves the start scene. The first has politicas off; the second, with
        // politicas on and dui 12345678-9, prints "No ingresado...". The login that follows fails,
        // so no client was saved under this address.
        string sinPoliticas = Correr(Y(Registro(correo, "off"), "show", "set politicas on", "set input_dui 12345678-9",
            "call Botones.Registrase_sistema", "show", Entrar(correo, "secreta")));
        Assert.Contains("Comenzar\nBotones\nR\n", sinPoliticas);
        Assert.Contains("No ingresado...\nComenzar\nBotones\nR\n", sinPoliticas);
        Assert.Contains("Error: Usuario y/o contraseña es incorrecto\n", sinPoliticas);

        // The same address then registers with politicas on. Ajustes in Dentro shows every value
        // that Registro typed, including the toggle.
        string salida = Correr(Y(Registro(correo, "on"), "call dentro_ajustes.Ajustes", "show"));
        Assert.Contains("Dentro\ndentro_ajustes\nA\ninput_nombre: Ana\ninput_apellido: López\ninput_dui: 12345678\ninput_nit: 87654321\ninput_correo: " + correo + "\ninput_telefono: 7777-1234\ntoggle_corp: on\n", salida);
    }

    [Fact]
    public void Entrar_abre_Dentro_como_el_cliente_o_dice_que_la_contraseña_es_incorrecta()
    {
        string correo = NuevoCorreo();
        Correr(Registro(correo, "on"));
        // One run holds a failed login and then a good one. The S panel keeps the typed address
        // and the wrong password beside the error.
        string salida = Correr(Y(Entrar(correo, "mala"), Entrar(correo, "secreta"), "call dentro_ajustes.Ajustes", "show"));
        Assert.Contains("Comenzar\nBotones\nS\ninput_correo: " + correo + "\ninput_contra: mala\nError: Usuario y/o contraseña es incorrecto\n", salida);
        Assert.Contains("input_correo: " + correo + "\ninput_telefono: 7777-1234\n", salida);
    }

    [Fact]
    public void Recuperar_muestra_las_preguntas_del_correo_y_con_las_respuestas_abre_Cambiar_contra()
    {
        string correo = NuevoCorreo();
        Correr(Registro(correo, "on"));
        // An unregistered address leaves pre1 and pre2 empty with the error "Correo no". The
        // registered address fills both questions while the error text stays from the earlier
        // call, and the right answers open Cambiar_contra with empty fields.
        string salida = Correr("call Botones.Recuperar_contra Recuperar", "set input_correo " + NuevoCorreo(), "call botones_contra.correo", "show",
            "set input_correo " + correo, "call botones_contra.correo", "show",
            "set input_resp1 Santa Ana", "set input_resp2 pupusas", "call botones_contra.recuperar", "show");
        Assert.Contains("Recuperar\nbotones_contra\nA\ninput_correo: ", salida);
        Assert.Contains("\nerror: Correo no\npre1: \npre2: \n", salida);
        Assert.Contains("Recuperar\nbotones_contra\nerror: Correo no\npre1: ¿Ciudad donde nació?\npre2: ¿Comida favorita?\n", salida);
        Assert.EndsWith("Cambiar_contra\nboton_cc\ncontra: \nrepetir: \n", salida);
    }

    [Fact]
    public void Cambiar_contra_guarda_la_nueva_solo_si_los_campos_son_iguales()
    {
        string correo = NuevoCorreo();
        string salida = Correr(Y(Registro(correo, "on"), "call dentro_ajustes.Recuperar_contra Cambiar_contra",
            "set contra nueva1", "set repetir nueva2", "call boton_cc.cambiar", "show", "set repetir nueva1", "call boton_cc.cambiar", "show"));
        Assert.Contains("Cambiar_contra\nboton_cc\ncontra: nueva1\nrepetir: nueva2\n", salida);
        Assert.EndsWith("Comenzar\nBotones\nI\n", salida);

        Assert.Contains("Error: Usuario y/o contraseña es incorrecto", Correr(Entrar(correo, "secreta")));
        Assert.Contains("Dentro\ndentro_ajustes\n", Correr(Entrar(correo, "nueva1")));
    }

    [Fact]
    public void Ajustes_muestra_y_actualiza_los_datos_del_cliente()
    {
        string correo = NuevoCorreo();
        // Changes saved in one run are checked in a fresh run after logging in again, so they must
        // have been stored outside the scene. After that, menu shows panel N with B_A still
        // active.
        Correr(Y(Registro(correo, "on"), "call dentro_ajustes.Ajustes", "set input_nombre Ana María", "set input_dui 11112222",
            "set toggle_corp off", "call dentro_ajustes.Actualizar"));
        string salida = Correr(Y(Entrar(correo, "secreta"), "call dentro_ajustes.Ajustes", "show", "call dentro_ajustes.menu", "show"));
        Assert.Contains("A\ninput_nombre: Ana María\ninput_apellido: López\ninput_dui: 11112222\ninput_nit: 87654321\ninput_correo: " + correo + "\ninput_telefono: 7777-1234\ntoggle_corp: off\nB_A\n", salida);
        Assert.EndsWith("Dentro\ndentro_ajustes\nN\nB_A\n", salida);
    }

    [Fact]
    public void Productos_lista_busca_y_lleva_el_carrito()
    {
        // In the asserted output, objects 11 to 14 hold the first product's name, price and label,
        // 21 to 24 the second's, and so on. Clicking 24 and 34 puts Mouse óptico at 15.50 and
        // Monitor 24 pulgadas at 180.00 in the cart, and Total is 15.50 + 180.00 = 195.5.
        string salida = Correr(Y(Registro(NuevoCorreo(), "on"), "call dentro_ajustes.productos Productos", "show",
            "click 24", "click 34", "call productos.compras1", "show", "set palabra Mon", "call productos.buscar", "call productos.compras2", "show", "call productos.atras", "show"));
        Assert.Contains("palabra: \n11\n12: Teclado mecánico\n13: 45.00\n14: Teclado mecánico -- $45.00\n21\n22: Mouse óptico\n", salida);
        Assert.Contains("34: Monitor 24 pulgadas -- $180.00\nProductos\n", salida);
        Assert.Contains("pro\nprod: 1- Mouse óptico -- $15.50\\n2- Monitor 24 pulgadas -- $180.00\\n\nTotal: 195.5\n", salida);
        Assert.Contains("palabra: Mon\n31\n32: Monitor 24 pulgadas\n33: 180.00\n34: Monitor 24 pulgadas -- $180.00\nDentro\ndentro_ajustes\nN\n", salida);

        // Two connections at most: each script's Conexion closes the one that it handed out before.
        string conexion = Environment.GetEnvironmentVariable("CONEXION");
        // With Connect Timeout=1, an open that finds both pooled connections taken fails within
        // about a second instead of stalling. finally restores CONEXION for the tests that follow.
        Environment.SetEnvironmentVariable("CONEXION", conexion + "Max Pool Size=2;Connect Timeout=1;");
        try
        {
            salida = Correr(Y(Registro(NuevoCorreo(), "on"), "call dentro_ajustes.productos Productos",
                "set palabra Mon", "call productos.buscar", "set palabra Mouse", "call productos.buscar", "show"));
        }
        finally { Environment.SetEnvironmentVariable("CONEXION", conexion); }
        // Two searches in one run must end with the Mouse row listed right after the field. That
        // needs each earlier query's connection to have been given back.
        Assert.EndsWith("palabra: Mouse\n21\n22: Mouse óptico\n23: 15.50\n24: Mouse óptico -- $15.50\n", salida);
    }

    [Fact]
    public void ConstruirPC_elige_una_pieza_por_categoria_y_suma_el_total()
    {
        // The first category gets two clicks, 44 and 54, yet the summary lists one piece for it,
        // Core i5 12400. The summary has eight parts in all, with Total 925.
        string salida = Correr(Y(Registro(NuevoCorreo(), "on"), "call dentro_ajustes.productos ConstruirPC",
            "call ConstruirPC.siguiente", "show", "click 44", "click 54", "call ConstruirPC.siguiente",
            "click 64", "call ConstruirPC.siguiente", "click 74", "call ConstruirPC.siguiente", "click 84", "call ConstruirPC.siguiente",
            "click 94", "call ConstruirPC.siguiente", "click 104", "call ConstruirPC.siguiente", "click 114", "call ConstruirPC.siguiente",
            "click 124", "call ConstruirPC.siguiente", "show", "call ConstruirPC.atras", "show"));
        Assert.Contains("ConstruirPC\nConstruirPC\ncanvas\nprod: \n41\n42: Ryzen 5 5600\n", salida);
        Assert.Contains("P\np: 1- Core i5 12400\\n\\n2- Placa B550\\n\\n3- RAM 16 GB DDR4\\n\\n4- SSD 1 TB\\n\\n5- RTX 3060\\n\\n6- Fuente 650 W\\n\\n7- Gabinete ATX\\n\\n8- Disipador de torre\\n\\nTotal: 925\n", salida);
        Assert.EndsWith("Dentro\ndentro_ajustes\nN\n", salida);
    }

    [Fact]
    public void Chat_envia_con_Enter_y_con_el_boton_y_salir_detiene_el_host()
    {
        // Return is held only for the frame after the key command. Both messages appear with a
        // leading dash and an escaped line break, the field empties, and escribiendo becomes a
        // single space. After salir, jugador no longer appears between NetworkManager and boton.
        string salida = Correr(Y(Registro(NuevoCorreo(), "on"), "call dentro_ajustes.productos Chat", "call NetworkManager.StartHost",
            "set input hola", "show", "key Return", "set input qué tal", "call boton.enviar", "show", "call boton.salir", "show"));
        Assert.Contains("Chat\nchat: \ninput: hola\nescribiendo: Escribiendo...\nNetworkManager\njugador\nboton\n", salida);
        Assert.Contains("Chat\nchat: -hola\\n-qué tal\\n\ninput: \nescribiendo:  \nNetworkManager\njugador\nboton\n", salida);
        Assert.EndsWith("NetworkManager\nboton\n", salida);
    }
}
