// Stand-in for the Unity engine, its scene manager and UI: a plain frame loop, a build list of scenes
// made in code, input fed by the host, box colliders hit by rays along +z, and the components the
// scripts use. Not the engine: no rendering, animation or real UI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public class GameObject {
        public string name;
        public string tag = "Untagged";
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // The new object belongs to the scene being built.
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // This object and all below it; without includeInactive, inactive objects are skipped.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            if (!includeInactive && !activeInHierarchy) {
                return new T[0];
            }
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>(includeInactive)))
                .ToArray();
        }

        public void SetActive(bool value) {
            activeSelf = value;
            if (value) {
                Engine.Wake(this);
            }
        }
    }

    public class Component {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
    }

    public class Transform : Component {
        public Vector3 position;
        public readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform parent) {
            this.parent = parent;
            parent.children.Add(this);
        }

        // Direct children only; null when none has the name.
        public Transform FindChild(string name) => children.Find(child => child.name == name);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        // Fires once the delay has passed, also on an inactive object.
        public void Invoke(string methodName, float time) {
            Engine.After(time, () => Engine.Call(this, methodName));
        }

        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) {
                Engine.After(((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine));
            }
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class Renderer : Behaviour {
    }

    // A box of one unit around its object's position.
    public class Collider : Behaviour {
    }

    // Keeps the triggers it was given, in order; no state machine.
    public class Animator : Behaviour {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) {
            triggers.Add(name);
        }
    }

    public struct Ray {
        public Vector3 origin;
    }

    public struct RaycastHit {
        public Transform transform;
    }

    // Looks along +z; one screen unit is one world unit.
    public class Camera : Behaviour {
        public static Camera main => Engine.objects.Select(go => go.GetComponent<Camera>()).First(camera => camera != null);

        public Ray ScreenPointToRay(Vector3 position) {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
        }
    }

    public static class Physics {
        // The nearest enabled collider of an active object in front of the ray's origin.
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject go in Engine.objects) {
                Collider collider = go.GetComponent<Collider>();
                if (collider == null || !collider.enabled || !go.activeInHierarchy) {
                    continue;
                }
                Vector3 p = go.transform.position;
                float distance = p.z - 0.5f - ray.origin.z;
                if (Math.Abs(ray.origin.x - p.x) <= 0.5f && Math.Abs(ray.origin.y - p.y) <= 0.5f && distance >= -1 && distance < nearest) {
                    nearest = distance;
                    hit.transform = go.transform;
                }
            }
            return hit.transform != null;
        }
    }

    public enum KeyCode { Return, KeypadEnter, Escape }

    public enum TouchPhase { Ended }

    public struct Touch {
        public TouchPhase phase;
        public Vector3 position;
    }

    // What the host feeds for one frame; cleared after that frame.
    public static class Input {
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static Button clicked;

        public static int touchCount => touches.Count;

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time {
        public static float time;
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Application {
        // Set by Quit, for the host to end.
        public static bool isQuitting;

        public static void Quit() {
            isQuitting = true;
        }
    }

    // Runs the frames: Awake when an object is first active, Start before a behaviour's first Update,
    // the clicked button, Update, the invokes and coroutines that are due, then a scene load asked for.
    public static class Engine {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(float due, Action action)> timers = new List<(float, Action)>();

        public static void Frame(float deltaTime) {
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(Live).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            if (Input.clicked != null && Input.clicked.enabled && Input.clicked.gameObject.activeInHierarchy) {
                Input.clicked.onClick();
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(Live)) {
                Call(behaviour, "Update");
            }
            for (int i = 0; i < timers.Count; i++) {
                if (timers[i].due <= Time.time) {
                    Action action = timers[i].action;
                    timers.RemoveAt(i--);
                    action();
                }
            }
            Input.keysUp.Clear();
            Input.touches.Clear();
            Input.clicked = null;
            if (SceneManager.pending is int scene) {
                SceneManager.pending = null;
                Load(scene);
            }
        }

        static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static void Load(int scene) {
            objects.Clear();
            timers.Clear();
            SceneManager.active = scene;
            SceneManager.scenes[scene].build();
            objects.ToList().ForEach(Wake);
        }

        internal static void Wake(GameObject go) {
            if (!go.activeInHierarchy) {
                return;
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            go.transform.children.ForEach(child => Wake(child.gameObject));
        }

        internal static void After(float delay, Action action) {
            timers.Add((Time.time + delay, action));
        }

        internal static void Call(MonoBehaviour behaviour, string method) {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager {
        // The build list, in build order: each scene's name and the code that creates its objects,
        // registered by the host.
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int? pending;
        internal static int active;

        public static Scene GetActiveScene() => new Scene { name = scenes[active].name, buildIndex = active };

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) {
            LoadScene(scenes.FindIndex(scene => scene.name == sceneName));
        }

        public static void LoadScene(int sceneBuildIndex) {
            pending = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI {
    public class Button : Behaviour {
        public Action onClick;
    }

    public class Text : Behaviour {
        public string text;
    }
}
