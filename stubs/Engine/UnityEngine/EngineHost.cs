// Stand-in of the Unity engine (not the real Unity): the host API (what the Unity player does) for the example and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        static string __resourcesRoot;

        /// <summary>Folder that Resources.Load reads; default: Assets/Resources found upwards from the working or program folder.</summary>
        public static string ResourcesRoot
        {
            get { return __resourcesRoot ?? (__resourcesRoot = FindResources(Directory.GetCurrentDirectory()) ?? FindResources(AppContext.BaseDirectory) ?? "Assets/Resources"); }
            set { __resourcesRoot = value; }
        }

        /// <summary>JSON file that PlayerPrefs persists to.</summary>
        public static string PlayerPrefsPath = "PlayerPrefs.json";

        /// <summary>Receives AndroidJavaObject.Call(class, method, args): the platform stand-in.</summary>
        public static Action<string, string, object[]> AndroidCall = Platform.WinnerPlatform.Call;

        static string FindResources(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return Path.Combine(d.FullName, "Assets", "Resources");
            return null;
        }

        /// <summary>One frame: Start of new behaviours, Update, coroutines, Invoke, tweens, LateUpdate, end-of-frame destroys.</summary>
        public static void Frame(float deltaTime) { Runtime.Frame(deltaTime); }

        /// <summary>Destroys everything and clears time, caches and log listeners (for tests).</summary>
        public static void Reset()
        {
            foreach (var go in Runtime.roots.ToArray()) Runtime.DestroyNow(go);
            Runtime.roots.Clear();
            Runtime.behaviours.Clear();
            Runtime.coroutines.Clear();
            Runtime.invokes.Clear();
            Runtime.destroyQueue.Clear();
            DG.Tweening.DOTween.__Reset();
            Resources.__Reset();
            Application.__Reset();
            EventSystem.current = null;
            Time.time = Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.mousePosition = Vector3.zero;
            Screen.SetResolution(1136, 640, false);
        }

        /// <summary>The object at a path from the scene root ("GameRoot/UIRoot/Layer0"), or null. A segment names the first
        /// active of same-named siblings, or one of them by its index from 1: "Content/MailUIItem(Clone)[2]".</summary>
        public static GameObject Find(string path)
        {
            GameObject found = null;
            foreach (string part in path.Split('/'))
            {
                int open = part.LastIndexOf('['), index = 0;
                bool indexed = open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out index);
                List<GameObject> named = Named(found, indexed ? part.Substring(0, open) : part);
                found = indexed ? named.ElementAtOrDefault(index - 1) : named.Find(go => go.activeSelf) ?? named.LastOrDefault();
                if (found == null) return null;
            }
            return found;
        }

        /// <summary>The children of parent (the scene roots when null) that have this name.</summary>
        static List<GameObject> Named(GameObject parent, string name)
        {
            return (parent == null ? Runtime.roots : parent.transform.__children.Select(t => t.gameObject)).Where(go => go.name == name).ToList();
        }

        static GameObject Active(string path)
        {
            GameObject go = Find(path);
            if (go == null || !go.activeInHierarchy) throw new InvalidOperationException("no active object at " + path);
            return go;
        }

        static PointerEventData Pointer(GameObject go)
        {
            Vector2 p = go.transform.position;
            Input.mousePosition = p;
            var r = new RaycastResult { gameObject = go, screenPosition = p };
            return new PointerEventData(EventSystem.current) { position = p, pressPosition = p, pointerCurrentRaycast = r, pointerPressRaycast = r };
        }

        /// <summary>A tap: pointer down, up and click to the first handler from the object upwards (Button, Toggle, IPointerClickHandler);
        /// throws when none of the three is handled.</summary>
        public static void Click(string path)
        {
            GameObject go = Active(path);
            PointerEventData e = Pointer(go);
            GameObject down = ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler);
            GameObject up = ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerUpHandler);
            if (ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerClickHandler) == null && down == null && up == null)
                throw new InvalidOperationException("nothing handles a click at " + path);
        }

        /// <summary>Types into an InputField: its text (onValueChanged) and then onEndEdit.</summary>
        public static void Type(string path, string text)
        {
            InputField input = Active(path).GetComponent<InputField>() ?? throw new InvalidOperationException("no InputField at " + path);
            input.text = text;
            input.onEndEdit.Invoke(input.text);
        }

        /// <summary>A drag by (dx, dy): begin, drag and end drag to the first handler from the object upwards.</summary>
        public static void Drag(string path, float dx, float dy)
        {
            GameObject go = Active(path);
            PointerEventData e = Pointer(go);
            GameObject target = ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.beginDragHandler) ?? go;
            e.delta = new Vector2(dx, dy);
            e.position += e.delta;
            Input.mousePosition = e.position;
            ExecuteEvents.ExecuteHierarchy(target, e, ExecuteEvents.dragHandler);
            ExecuteEvents.ExecuteHierarchy(target, e, ExecuteEvents.endDragHandler);
        }

        /// <summary>Every active object, indented by depth, with its index where siblings share its name ("Item[2]"), its text,
        /// sprite, toggle/slider state and local position when not zero.</summary>
        public static string Dump(string path = null)
        {
            var sb = new StringBuilder();
            if (path == null)
                foreach (var go in Runtime.roots.ToArray()) Dump(go, 0, sb);
            else Dump(Find(path) ?? throw new InvalidOperationException("no object at " + path), 0, sb);
            return sb.ToString();
        }

        static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

        static void Dump(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(go.name);
            List<GameObject> named = Named(go.transform.parent?.gameObject, go.name);
            if (named.Count > 1) sb.Append('[').Append(named.IndexOf(go) + 1).Append(']');
            foreach (var c in go.__components)
                switch (c)
                {
                    case Text t: sb.Append(" \"").Append(t.text.Replace("\n", "\\n")).Append('"'); break;
                    case TMPro.TMP_Text t: sb.Append(" \"").Append(t.text.Replace("\n", "\\n")).Append('"'); break;
                    case InputField i: sb.Append(" [input \"").Append(i.text).Append("\"]"); break;
                    case Image i:
                        if (i.sprite != null) sb.Append(" [sprite ").Append(i.sprite.name).Append(']');
                        if (i.fillAmount < 1) sb.Append(" [fill ").Append(F(i.fillAmount)).Append(']');
                        break;
                    case Toggle t: sb.Append(t.isOn ? " [on]" : " [off]"); break;
                    case Slider s: sb.Append(" [value ").Append(F(s.value)).Append(']'); break;
                    case Spine.Unity.SkeletonAnimation s when s.AnimationName != null: sb.Append(" [anim ").Append(s.AnimationName).Append(']'); break;
                }
            Vector3 p = go.transform.localPosition;
            if (p != Vector3.zero) sb.Append(" @(").Append(F(p.x)).Append(", ").Append(F(p.y)).Append(", ").Append(F(p.z)).Append(')');
            sb.Append('\n');
            foreach (var ch in go.transform.__children.ToArray()) Dump(ch.gameObject, depth + 1, sb);
        }
    }
}
