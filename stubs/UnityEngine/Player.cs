// The host's part of the Unity stand-in (not a Unity API): the one scene's objects, frames of 1/60 s that send the
// messages Unity sends (Awake, Start, FixedUpdate, trigger checks, Update, coroutines, the frame's destroys),
// the player's touches (Tap, Drag), the back key, pause/resume, and a console in place of the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTimeInS = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        private static long lastOrder;
        private static long frame;

        internal static long NextOrder()
        {
            return ++lastOrder;
        }

        // Drops the whole scene (its objects compare == null afterwards) and the static state, for a new scene.
        public static void Reset()
        {
            foreach (GameObject obj in objects)
            {
                MarkDestroyed(obj);
            }
            objects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            touching.Clear();
            Resources.assets.Clear();
            frame = 0;
            Time.time = 0f;
            Time.deltaTime = FrameTimeInS;
            Input.pressedKey = KeyCode.None;
            Application.isQuitRequested = false;
        }

        public static void Step(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTimeInS);
            for (int i = 0; i < frames && !Application.isQuitRequested; i++)
            {
                RunFrame();
            }
        }

        private static void RunFrame()
        {
            frame++;
            Time.deltaTime = FrameTimeInS;
            Time.time = (float)(frame * (double)FrameTimeInS);

            List<MonoBehaviour> behaviours = LiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (IsLive(behaviour) && behaviour.isAwake && !behaviour.isStarted)
                {
                    behaviour.isStarted = true;
                    Send(behaviour, "Start");
                }
            }
            // This is sent once for each 1/60 s frame, whereas Unity sends FixedUpdate on its own
            // fixed timestep (0.02 s by default), zero or several times per frame.
            SendToStarted(behaviours, "FixedUpdate");
            CheckTriggers();
            SendToStarted(behaviours, "Update");

            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.isDone || coroutine.lastFrame == frame)
                {
                    continue;
                }
                if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.isDone = true;
                }
                else if (Time.time >= coroutine.resumeAt - 0.0001)
                {
                    Advance(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.isDone);

            ProcessDestroys();
            Input.pressedKey = KeyCode.None;
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var result = new List<MonoBehaviour>();
            foreach (GameObject obj in objects)
            {
                if (obj.activeInHierarchy)
                {
                    foreach (Component component in obj.components)
                    {
                        if (component is MonoBehaviour)
                        {
                            result.Add((MonoBehaviour)component);
                        }
                    }
                }
            }
            return result;
        }

        private static bool IsLive(Behaviour behaviour)
        {
            return !behaviour.isDestroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void SendToStarted(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.isStarted && IsLive(behaviour))
                {
                    Send(behaviour, message);
                }
            }
        }

        internal static void Advance(Coroutine coroutine)
        {
            coroutine.lastFrame = frame;
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.isDone = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.isDone = true;
                Debug.LogError(coroutine.owner.GetType().Name + " coroutine: " + e);
                return;
            }
            var wait = coroutine.routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays here. Any other yielded value, a nested Coroutine or
            // IEnumerator included, resumes the next frame, whereas Unity waits for a nested
            // coroutine or enumerator to finish.
            coroutine.resumeAt = wait == null ? 0.0 : Time.time + (double)wait.seconds;
        }

        // A private message declared on a base class counts; the most derived one is called.
        private static bool Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message, args.Length);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == message && candidate.GetParameters().Length == args.Length)
                        {
                            method = candidate;
                        }
                    }
                }
                messages[key] = method;
            }
            if (method == null || (args.Length == 1 && !method.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
            {
                return false;
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(target.GetType().Name + "." + message + ": " + e.InnerException);
            }
            return true;
        }

        internal static void Awake(Component component)
        {
            if (!component.isAwake && component is MonoBehaviour)
            {
                component.isAwake = true;
                Send(component, "Awake");
            }
        }

        // Awake for what has become active in the hierarchy; coroutines end with what has become inactive.
        internal static void OnHierarchyChanged(GameObject obj, bool wasActive)
        {
            if (!wasActive && obj.activeInHierarchy)
            {
                AwakeTree(obj);
            }
            else if (wasActive && !obj.activeInHierarchy)
            {
                foreach (Coroutine coroutine in coroutines)
                {
                    if (coroutine.owner.isDestroyed || !coroutine.owner.gameObject.activeInHierarchy)
                    {
                        coroutine.isDone = true;
                    }
                }
            }
        }

        private static void AwakeTree(GameObject obj)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in obj.components.ToArray())
            {
                Awake(component);
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        private static void CheckTriggers()
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject obj in objects)
            {
                // Only the first Collider2D of each object counts here; Unity checks every
                // collider an object has.
                Collider2D collider = obj.activeInHierarchy ? obj.GetComponent<Collider2D>() : null;
                if (collider != null && collider.enabled)
                {
                    colliders.Add(collider);
                }
            }
            // Any two enabled, overlapping colliders trigger here, with no isTrigger flag or
            // Rigidbody2D needed as in Unity. There is also no OnTriggerStay2D for pairs that keep
            // overlapping.
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach (var pair in now)
            {
                if (!before.Contains(pair))
                {
                    SendTrigger("OnTriggerEnter2D", pair.Item1, pair.Item2);
                }
            }
            foreach (var pair in before)
            {
                if (!now.Contains(pair))
                {
                    SendTrigger("OnTriggerExit2D", pair.Item1, pair.Item2);
                }
            }
        }

        private static void SendTrigger(string message, Collider2D a, Collider2D b)
        {
            if (a.isDestroyed || b.isDestroyed)
            {
                return;
            }
            foreach (Component component in a.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Send(component, message, b);
                }
            }
            foreach (Component component in b.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Send(component, message, a);
                }
            }
        }

        private static void ProcessDestroys()
        {
            foreach (Object obj in pendingDestroys.ToArray())
            {
                var gameObj = obj as GameObject;
                var component = obj as Component;
                if (gameObj != null)
                {
                    // Destroyed behaviours get no OnDisable or OnDestroy here, which Unity sends
                    // before it removes them.
                    MarkDestroyed(gameObj);
                    gameObj.transform.SetParent(null, false);
                }
                else if (component != null)
                {
                    component.isDestroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
            pendingDestroys.Clear();
            objects.RemoveAll(obj => obj.isDestroyed);
        }

        private static void MarkDestroyed(GameObject obj)
        {
            obj.isDestroyed = true;
            foreach (Component component in obj.components)
            {
                component.isDestroyed = true;
            }
            foreach (Transform child in obj.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.owner.gameObject == obj)
                {
                    coroutine.isDone = true;
                }
            }
        }

        // A button's onClick: the public no-argument handler "Method" or "Object.Method" (a GameObject's or a component
        // type's name) on the topmost active behaviour that has it; a window pushed later is on top.
        public static bool Tap(string handler)
        {
            int dot = handler.LastIndexOf('.');
            string objectName = dot < 0 ? null : handler.Substring(0, dot);
            string methodName = handler.Substring(dot + 1);
            MonoBehaviour target = null;
            MethodInfo method = null;
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (!behaviour.enabled || (objectName != null && behaviour.gameObject.name != objectName && behaviour.GetType().Name != objectName))
                {
                    continue;
                }
                MethodInfo candidate = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
                if (candidate != null && (target == null || behaviour.gameObject.order >= target.gameObject.order))
                {
                    target = behaviour;
                    method = candidate;
                }
            }
            if (target == null)
            {
                return false;
            }
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(target.GetType().Name + "." + methodName + ": " + e.InnerException);
            }
            ProcessDestroys();
            return true;
        }

        // A touch that presses, drags by (dx, dy) screen pixels and lifts.
        public static void Drag(float dx, float dy)
        {
            var data = new PointerEventData();
            data.pressPosition = new Vector2(480f, 270f);
            data.position = data.pressPosition;
            // Every live behaviour with a method of this name gets the event. Unity's EventSystem
            // sends it by interface, only to the handler under the pointer or the one that took
            // the press, and also sends OnBeginDrag and OnEndDrag around the drag.
            SendToAll("OnPointerDown", data);
            data.position = new Vector2(data.pressPosition.x + dx, data.pressPosition.y + dy);
            SendToAll("OnDrag", data);
            SendToAll("OnPointerUp", data);
            ProcessDestroys();
        }

        // The key is down for the one frame that this runs.
        public static void Press(KeyCode key)
        {
            Input.pressedKey = key;
            RunFrame();
        }

        public static void Pause(bool isPaused)
        {
            SendToAll("OnApplicationPause", isPaused);
        }

        private static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (IsLive(behaviour))
                {
                    Send(behaviour, message, arg);
                }
            }
        }

        // The screen as text: each active Text ("name: text") and each active object with a collider ("name x,y").
        public static string Look()
        {
            var builder = new StringBuilder();
            foreach (GameObject obj in objects)
            {
                if (obj.transform.parent == null)
                {
                    Describe(obj, builder);
                }
            }
            return builder.ToString();
        }

        private static void Describe(GameObject obj, StringBuilder builder)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            Text text = obj.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
            {
                builder.AppendLine(obj.name + ": " + text.text);
            }
            Collider2D collider = obj.GetComponent<Collider2D>();
            if (collider != null)
            {
                Vector3 pos = obj.transform.position;
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:0},{2:0}", obj.name, pos.x, pos.y));
            }
            foreach (Transform child in obj.transform.children)
            {
                Describe(child.gameObject, builder);
            }
        }

        // Shows the first frame, then reads the commands until the input ends or the game quits.
        public static void RunConsole(TextReader input, TextWriter output)
        {
            Debug.Output = output;
            RunFrame();
            string line;
            while (!Application.isQuitRequested && (line = input.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                output.WriteLine("> " + string.Join(" ", words));
                if (!RunCommand(words, output))
                {
                    output.WriteLine("commands: wait S | tap Method | tap Object.Method | drag DX DY | key escape | pause | resume | look");
                }
            }
        }

        private static bool RunCommand(string[] words, TextWriter output)
        {
            float x, y;
            switch (words[0])
            {
                case "wait":
                    if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                    {
                        return false;
                    }
                    Step(x);
                    return true;
                case "tap":
                    if (words.Length == 2 && !Tap(words[1]))
                    {
                        output.WriteLine("nothing to tap: " + words[1]);
                    }
                    return words.Length == 2;
                case "drag":
                    if (words.Length != 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                        || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                    {
                        return false;
                    }
                    Drag(x, y);
                    return true;
                case "key":
                    if (words.Length != 2 || words[1] != "escape")
                    {
                        return false;
                    }
                    Press(KeyCode.Escape);
                    return true;
                case "pause":
                case "resume":
                    Pause(words[0] == "pause");
                    return true;
                case "look":
                    output.Write(Look());
                    return true;
            }
            return false;
        }
    }
}
