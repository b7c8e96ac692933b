// Stand-in for the Unity engine (UnityEngine, .UI, .SceneManagement, .Events, .Networking): only the
// members that src/ calls, written from those callers. Motor is the engine's own loop (scenes and frames),
// which the example drives in Unity's place; it is not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Networking;

namespace UnityEngine
{
    public static class Motor
    {
        internal static readonly List<GameObject> objetos = new List<GameObject>();
        internal static readonly HashSet<KeyCode> teclas = new HashSet<KeyCode>();
        internal static string pendiente;
        static readonly HashSet<MonoBehaviour> iniciados = new HashSet<MonoBehaviour>();
        public static readonly Dictionary<string, Action> escenas = new Dictionary<string, Action>();
        public static string escena { get; private set; }
        public static IEnumerable<GameObject> Objetos => objetos.ToList();
        public static IEnumerable<Component> Componentes => objetos.SelectMany(o => o.componentes).ToList();

        // A new run: nothing kept from an earlier one, the first scene loaded and its first frame run.
        public static void Comenzar(string nombre)
        {
            objetos.Clear();
            PlayerPrefs.valores.Clear();
            teclas.Clear();
            NetworkServer.active = NetworkClient.active = false;
            pendiente = nombre;
            Fotograma();
        }

        public static void Pulsar(KeyCode tecla) => teclas.Add(tecla);

        // Start once for each behaviour on an active object, then Update; a scene asked for during the
        // frame replaces this one at its end, and its own first frame follows.
        public static void Fotograma()
        {
            // Only Start and Update are ever called. Unity also calls Awake and OnEnable when a
            // component comes into being, which this loop never does.
            var activos = objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToList();
            foreach (var b in activos)
                if (iniciados.Add(b)) Llamar(b, "Start");
            foreach (var b in activos)
                if (objetos.Contains(b.gameObject) && b.gameObject.activeInHierarchy) Llamar(b, "Update");
            teclas.Clear();
            if (pendiente == null) return;
            string nombre = pendiente;
            pendiente = null;
            if (!escenas.TryGetValue(nombre, out var construir))
            {
                Console.WriteLine("Scene '" + nombre + "' couldn't be loaded");
                return;
            }
            objetos.Clear();
            iniciados.Clear();
            escena = nombre;
            construir();
            Fotograma();
        }

        // Runs a script's code as Unity does: an exception is printed and the run goes on.
        public static void Proteger(Action accion)
        {
            try { accion(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t) e = t.InnerException;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }

        static void Llamar(MonoBehaviour b, string metodo)
        {
            var m = b.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) Proteger(() => m.Invoke(b, null));
        }
    }

    public class Object
    {
        public string name { get; set; }

        public static void Destroy(Object obj, float t = 0f)
        {
            // The delay t is ignored, and the object and its children leave at once. Unity
            // destroys after t seconds and no earlier than the end of the frame, and it also
            // removes a destroyed component, which does nothing here.
            if (obj is GameObject go) Motor.objetos.RemoveAll(o => o.DentroDe(go));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Motor.objetos.Add(this);
        }

        internal bool DentroDe(GameObject otro) => this == otro || (transform.parent != null && transform.parent.gameObject.DentroDe(otro));

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            componentes.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Motor.objetos.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Vector3 localPosition { get; set; }
        public void SetParent(Transform p) => parent = p;
    }

    public class RectTransform : Transform { }
    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public enum TextAnchor { UpperCenter, MiddleCenter, LowerCenter }
    /// <summary>
    /// Only two keys exist here, so the key command accepts just Return and KeypadEnter, while
    /// Unity's KeyCode has many.
    /// </summary>
    public enum KeyCode { Return, KeypadEnter }

    public class Material : Object { }
    public class Sprite : Object { }

    // No art here: a built-in font is a blank placeholder.
    public class Font : Object
    {
        public Material material { get; } = new Material();
    }

    public static class Resources
    {
        public static Object GetBuiltinResource(Type type, string path)
        {
            var recurso = (Object)Activator.CreateInstance(type);
            recurso.name = path;
            return recurso;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory and cleared by Motor.Comenzar, so nothing survives a run. Unity saves
        /// PlayerPrefs between sessions.
        /// </summary>
        internal static readonly Dictionary<string, int> valores = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => valores[key] = value;
        public static int GetInt(string key, int defaultValue) => valores.TryGetValue(key, out int v) ? v : defaultValue;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Motor.teclas.Contains(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Motor.pendiente = sceneName;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> oyentes = new List<UnityAction>();
        public void AddListener(UnityAction call) => oyentes.Add(call);
        public void Invoke() => oyentes.ToList().ForEach(o => o());
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; }
        public Material material { get; set; }
    }

    public class Text : Graphic
    {
        string texto = "";
        public string text { get => texto; set => texto = value ?? ""; }
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
    }

    public class Image : Graphic { }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class InputField : Selectable
    {
        string texto = "";
        public string text { get => texto; set => texto = value ?? ""; }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
            public OptionData(string text) { this.text = text; }
        }
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public int value { get; set; }
    }
}

namespace UnityEngine.Networking
{
    public class CommandAttribute : Attribute { }
    public class ClientRpcAttribute : Attribute { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get; internal set; }
    }

    public static class NetworkServer
    {
        public static bool active { get; internal set; }
    }

    public class NetworkClient
    {
        public static bool active { get; internal set; }
    }

    // One process: no matchmaking service (matchMaker stays null), and the player object in the scene is
    // the one spawned, as the local player; a [Command] and its [ClientRpc] are plain calls in it.
    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;
        public object matchMaker;

        public void StartHost()
        {
            NetworkServer.active = true;
            StartClient();
        }

        public void StartClient()
        {
            NetworkClient.active = true;
            Aparecer(true);
        }

        public void StopHost()
        {
            NetworkServer.active = NetworkClient.active = false;
            Aparecer(false);
        }

        void Aparecer(bool local)
        {
            playerPrefab.SetActive(local);
            foreach (var b in playerPrefab.componentes.OfType<NetworkBehaviour>()) b.isLocalPlayer = local;
        }
    }
}
