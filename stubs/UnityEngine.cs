// Stand-in for the UnityEngine members the project calls.
global using Vector3 = System.Numerics.Vector3;

namespace UnityEngine
{
    public class Object;
    public class MonoBehaviour : Object;
    public class ScriptableObject : Object;
    public class Texture2D : Object;

    public class GameObject : Object
    {
        public List<MonoBehaviour> components = [];
        public T AddComponent<T>() where T : MonoBehaviour, new() { T c = new(); components.Add(c); return c; }
    }

    public enum KeyCode { Space = ' ', T = 't' }

    public static class Input
    {
        public static string inputString = "";
        public static bool GetKeyDown(KeyCode key) => inputString.Contains((char)key);
    }

    /// <summary>
    /// Writes to standard output rather than the Unity console.
    /// </summary>
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
}

namespace UnityEngine.Scripting { public class PreserveAttribute : Attribute; }
namespace UnityEngine.Rendering { public enum ShadowCastingMode { } }
