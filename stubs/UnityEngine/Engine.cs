// Stand-in for the Unity engine: the game loop (lifecycle, timed calls, collisions, destroys),
// scene loading, and the few calls that the host program uses to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        internal static float time, levelStart;
        static bool inFrame, building;
        static int? pendingScene;
        internal static Action<int> builder;

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.inScene).ToArray();

        internal static bool Call(object target, string method, object value = null)
        {
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            if (m == null)
                return false;
            m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        // Awake runs once for each component of an active object in the scene, after the scene
        // being built is complete.
        internal static void Wake(GameObject go)
        {
            if (building || !go.inScene || !go.activeInHierarchy)
                return;
            foreach (var g in go.Tree().Where(g => g.activeInHierarchy))
                foreach (var c in g.components.ToArray())
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Call(c, "Awake");
                    }
        }

        /// <summary>
        /// Copies only public instance fields of the new components, pointing references into the
        /// copied tree; private fields, even ones Unity would serialize, start at their defaults,
        /// unlike Unity's Instantiate.
        /// </summary>
        internal static GameObject Copy(GameObject original, Action<GameObject> place = null)
        {
            var map = new Dictionary<Object, Object>();
            GameObject CopyTree(GameObject src)
            {
                var go = new GameObject(src.name) { tag = src.tag };
                go.transform.localPosition = src.transform.localPosition;
                go.transform.localRotation = src.transform.localRotation;
                go.transform.localScale = src.transform.localScale;
                if (!src.activeSelf) go.SetActive(false);
                map[src] = go;
                map[src.transform] = go.transform;
                foreach (var c in src.components.Skip(1))
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType());
                    copy.gameObject = go;
                    go.components.Add(copy);
                    map[c] = copy;
                }
                foreach (var child in src.transform.children)
                    CopyTree(child.gameObject).transform.parent = go.transform;
                return go;
            }
            object Map(object v) => v is Object o && map.TryGetValue(o, out var m) ? m : v;

            building = true;
            var root = CopyTree(original);
            building = false;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object v = f.GetValue(pair.Key);
                    if (v is Array a)
                    {
                        var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i)), i);
                        v = copy;
                    }
                    else if (v is IList list)
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var item in list) copy.Add(Map(item));
                        v = copy;
                    }
                    f.SetValue(pair.Value, Map(v));
                }
            root.name += "(Clone)";
            place?.Invoke(root);
            Wake(root);
            return root;
        }

        internal static void LoadScene(int index)
        {
            if (inFrame)
            {
                pendingScene = index;
                return;
            }
            foreach (var g in objects.Where(g => !g.root.keep).ToArray())
                Kill(g);
            contacts.Clear();
            levelStart = time;
            Debug.Log("scene " + index);
            building = true;
            builder(index);
            building = false;
            foreach (var g in Live().Where(g => g.transform.parent == null))
                Wake(g);
            FlushDestroys();
        }

        static void Kill(GameObject g)
        {
            g.dead = true;
            objects.Remove(g);
            invokes.RemoveAll(i => i.target.gameObject == g);
        }

        static void FlushDestroys()
        {
            foreach (var g in destroying.ToArray())
            {
                foreach (var t in g.Tree().ToArray())
                    Kill(t);
                g.transform.parent = null;
            }
            destroying.Clear();
        }

        static bool Destroying(GameObject g) => g.IsDead || destroying.Contains(g) || (g.transform.parent != null && Destroying(g.transform.parent.gameObject));

        internal static void Step()
        {
            inFrame = true;
            time += Time.deltaTime;
            var live = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var mb in live.Where(m => !m.started))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (var mb in live.Where(m => m.started && !m.IsDead))
                Call(mb, "Update");

            Invocation next;
            while ((next = invokes.Where(i => i.due <= time).OrderBy(i => i.due).FirstOrDefault()) != null)
            {
                if (next.repeat < 0) invokes.Remove(next);
                else next.due += next.repeat;
                Call(next.target, next.method);
            }

            Collide();
            FlushDestroys();
            Input.EndFrame();
            inFrame = false;
            if (pendingScene is int scene)
            {
                pendingScene = null;
                LoadScene(scene);
            }
        }

        // Two colliders of different object trees that begin to overlap send OnCollisionEnter2D
        // to both sides; a pair whose object was destroyed earlier in the frame is skipped.
        static void Collide()
        {
            var colliders = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<CircleCollider2D>()).ToArray();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            var begun = new List<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    Vector2 gap = (Vector2)a.transform.position - (Vector2)b.transform.position;
                    // Any two overlapping circle colliders collide here, with no Rigidbody2D and
                    // none of Unity's other shapes, and colliders under one root never do; Unity
                    // sends collision messages only when at least one side has a Rigidbody2D.
                    if (a.gameObject.root == b.gameObject.root || gap.magnitude > a.worldRadius + b.worldRadius)
                        continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)))
                        begun.Add((a, b));
                }
            contacts = now;
            foreach (var (a, b) in begun)
            {
                if (Destroying(a.gameObject) || Destroying(b.gameObject))
                    continue;
                // Only the enter message is sent; no OnCollisionStay2D or OnCollisionExit2D
                // follows, unlike Unity.
                a.gameObject.Receive("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                b.gameObject.Receive("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
        }
    }

    /// <summary>The calls that the host program makes in the engine's place.</summary>
    public static class EngineHost
    {
        public static void SetSceneBuilder(Action<int> builder) => Engine.builder = builder;
        public static void Step() => Engine.Step();
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };
        public static IEnumerable<GameObject> Roots() => Engine.Live().Where(g => g.transform.parent == null);
        public static IEnumerable<GameObject> Children(GameObject go) => go.transform.children.Select(c => c.gameObject);
        public static void SetMouse(Vector3 position, bool button) => Input.Set(position, button);

        /// <summary>Presses the named button: it becomes the selected object, and its onClick
        /// runs if it is active and interactable. False when no such button can be pressed.</summary>
        public static bool Press(string name)
        {
            var button = Engine.Live().FirstOrDefault(g => g.name == name && g.GetComponent<Button>() != null)?.GetComponent<Button>();
            if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
                return false;
            EventSystem.current.currentSelectedGameObject = button.gameObject;
            button.onClick.Invoke();
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Outside a frame this replaces the scene at once, while Unity finishes a LoadScene in the
        /// next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
    }
}
