// Stand-in for the Unity engine's player host: runs frames and the typed commands that drive the game headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const int WaitCap = 20000;
        const int DragMoveFrames = 10;

        static readonly List<Func<bool>> s_BusyChecks = new List<Func<bool>>();
        static bool s_QuitRequested;
        static bool s_Quit;

        // ---- host API ----

        public static bool QuitRequested { get { return s_QuitRequested || s_Quit; } }

        internal static void RequestQuit() { s_QuitRequested = true; }

        // A plug-in reports work in progress (e.g. a background task) so that "wait" keeps running frames.
        public static void AddBusyCheck(Func<bool> isBusy) { if (isBusy != null) s_BusyChecks.Add(isBusy); }

        public static void RegisterScene(string name, Action build) { SceneManager.RegisterScene(name, build); }

        // Loads a registered scene at once (the start's first scene).
        public static void LoadScene(string name) { SceneManager.Build(name, LoadSceneMode.Single); }

        public static void RunFrame() { Loop.RunFrame(); }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Loop.RunFrame();
        }

        public static bool IsBusy
        {
            get
            {
                if (Coroutines.AnyBusy() || AsyncOperation.s_Pending.Count > 0 || Web.AnyPending || Loop.s_EndOfFrameActions.Count > 0) return true;
                foreach (Func<bool> check in s_BusyChecks.ToArray())
                {
                    try { if (check()) return true; }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return false;
            }
        }

        // Runs frames until nothing waits on a task, a web request or an async operation (at least 3 frames, at most WaitCap).
        public static int WaitUntilIdle()
        {
            int frames = 0, idle = 0;
            while (frames < WaitCap)
            {
                Loop.RunFrame();
                frames++;
                if (s_QuitRequested) break;
                idle = IsBusy ? 0 : idle + 1;
                if (frames >= 3 && idle >= 2) break;
            }
            return frames;
        }

        public static void Quit()
        {
            if (s_Quit) return;
            s_Quit = true;
            Loop.Quit();
        }

        // A fresh world in the same process: every object gone (without callbacks), no coroutines, time at 0.
        // The plug-ins' busy checks stay: they register once per process.
        public static void Reset()
        {
            foreach (GameObject go in new List<GameObject>(World.AllObjects(true))) MarkDestroyed(go);
            Loop.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            SceneManager.Reset();
            Random.Reset();
            Social.Reset();
            Purchasing.UnityPurchasing.Reset();
            EventSystem.ResetCurrent();
            Application.ResetEvents();
            s_QuitRequested = false;
            s_Quit = false;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            go.m_Destroyed = true;
        }

        public static void RunCommandLoop(TextReader input, TextWriter output)
        {
            string line;
            while (!QuitRequested && (line = input.ReadLine()) != null)
            {
                string result = Execute(line);
                if (result.Length > 0)
                {
                    output.Write(result);
                    output.Flush();
                }
            }
            Quit();
        }

        // ---- commands ----

        public static string Execute(string commandLine)
        {
            StringBuilder o = new StringBuilder();
            string line = (commandLine ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#")) return "";
            string rest;
            string verb = NextToken(line, out rest).ToLowerInvariant();
            try
            {
                switch (verb)
                {
                    case "show": Show(rest, o); Frame(); break;
                    case "click": Click(rest, o); break;
                    case "type": TypeCommand(rest, o); Frame(); break;
                    case "call": Call(rest, o); Frame(); break;
                    case "drag": Drag(rest, o); break;
                    case "wait": WaitCommand(rest, o); break;
                    case "key": KeyCommand(rest, o); break;
                    case "quit": Quit(); o.AppendLine("quit"); break;
                    default: o.AppendLine("unknown command: " + verb); break;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                o.AppendLine("error: " + e.GetBaseException().Message);
            }
            if (s_QuitRequested && !s_Quit) Quit();
            return o.ToString();
        }

        static void Frame()
        {
            if (!s_Quit) Loop.RunFrame();
        }

        static string NextToken(string s, out string rest)
        {
            s = s.TrimStart();
            if (s.Length == 0) { rest = ""; return ""; }
            if (s[0] == '"')
            {
                int end = s.IndexOf('"', 1);
                if (end < 0) end = s.Length;
                rest = end < s.Length ? s.Substring(end + 1).TrimStart() : "";
                return s.Substring(1, end - 1);
            }
            int sp = 0;
            while (sp < s.Length && !char.IsWhiteSpace(s[sp])) sp++;
            rest = s.Substring(sp).TrimStart();
            return s.Substring(0, sp);
        }

        static List<string> Tokens(string s)
        {
            List<string> list = new List<string>();
            while (s.Length > 0) list.Add(NextToken(s, out s));
            return list;
        }

        static GameObject Find(string path, StringBuilder o)
        {
            GameObject go = World.Lookup(path, false);
            if (go == null) o.AppendLine("not found: " + path);
            return go;
        }

        // show: the active hierarchy with each text and control, one object a line.
        static void Show(string rest, StringBuilder o)
        {
            string path = NextToken(rest, out rest);
            if (path.Length == 0)
            {
                foreach (Transform root in World.s_Roots.ToArray())
                    if (!root.m_Destroyed && root.m_GameObject.m_ActiveSelf) ShowTree(root.m_GameObject, 0, o);
                return;
            }
            GameObject go = Find(path, o);
            if (go == null) return;
            if (!go.activeInHierarchy)
            {
                o.AppendLine(go.name + " [inactive]");
                return;
            }
            ShowTree(go, 0, o);
        }

        static void ShowTree(GameObject go, int depth, StringBuilder o)
        {
            o.Append(' ', depth * 2).Append(go.name).Append(Describe(go)).Append('\n');
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (!child.m_Destroyed && child.m_GameObject.m_ActiveSelf) ShowTree(child.m_GameObject, depth + 1, o);
        }

        static string Quote(string s) { return "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\""; }

        internal static string Describe(GameObject go)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Component c in go.m_Components)
            {
                if (!c.IsAlive) continue;
                Behaviour b = c as Behaviour;
                if (b != null && !b.enabled) continue;
                if (c is Text) sb.Append(' ').Append(Quote(((Text)c).text));
                else if (c is TMPro.TMP_Text) sb.Append(' ').Append(Quote(((TMPro.TMP_Text)c).text));
                else if (c is TextMesh) sb.Append(' ').Append(Quote(((TextMesh)c).text));
                else if (c is InputField) sb.Append(" [InputField ").Append(Quote(((InputField)c).text)).Append(']');
                else if (c is TMPro.TMP_InputField) sb.Append(" [InputField ").Append(Quote(((TMPro.TMP_InputField)c).text)).Append(']');
                else if (c is Button) sb.Append(" [Button]");
                else if (c is Toggle) sb.Append(((Toggle)c).isOn ? " [Toggle on]" : " [Toggle off]");
                else if (c is Dropdown)
                {
                    Dropdown d = (Dropdown)c;
                    sb.Append(" [Dropdown ").Append(Quote(d.value < d.options.Count ? d.options[d.value].text : "")).Append(']');
                }
                else if (c is Slider) sb.Append(" [Slider ").Append(((Slider)c).value.ToString(CultureInfo.InvariantCulture)).Append(']');
                else continue;
                Selectable s = c as Selectable;
                if (s != null && !s.IsInteractable()) sb.Append(" [disabled]");
            }
            return sb.ToString();
        }

        // click: a Button's onClick or a Toggle flip; on anything else a pointer tap (down, up, click) over it.
        static void Click(string rest, StringBuilder o)
        {
            string path = NextToken(rest, out rest);
            GameObject go = Find(path, o);
            if (go == null) { Frame(); return; }
            if (!go.activeInHierarchy) { o.AppendLine("not active: " + path); Frame(); return; }
            GameObject handler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            Selectable control = handler != null ? (Selectable)(handler.FindComponent(typeof(Button)) ?? handler.FindComponent(typeof(Toggle))) : null;
            if (control != null)
            {
                if (!control.isActiveAndEnabled || !control.IsInteractable()) o.AppendLine("not interactable: " + path);
                else if (control is Button)
                {
                    ((Button)control).onClick.Invoke();
                    o.AppendLine("clicked " + path);
                }
                else
                {
                    Toggle t = (Toggle)control;
                    t.isOn = !t.isOn;
                    o.AppendLine("toggled " + path + (t.isOn ? " on" : " off"));
                }
                Frame();
                return;
            }
            PointerEventData ped = Press(go);
            Frame();
            Release(go, ped, true);
            Frame();
            Input.s_Over = null;
            Frame();
            o.AppendLine("tapped " + path);
        }

        static PointerEventData Press(GameObject over)
        {
            PointerEventData ped = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerId = -1 };
            MovePointer(over, over.transform.position, ped);
            Input.s_Held = true;
            Input.s_Down = true;
            ped.eligibleForClick = true;
            ped.pressPosition = ped.position;
            ped.pointerPressRaycast = ped.pointerCurrentRaycast;
            ped.clickTime = Time.unscaledTime;
            Input.s_Dispatch = () =>
            {
                GameObject pressed = ExecuteEvents.ExecuteHierarchy(over, ped, ExecuteEvents.pointerDownHandler);
                if (pressed == null) pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
                ped.pointerPress = pressed;
                ped.rawPointerPress = over;
                ped.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
                if (ped.pointerDrag != null) ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.initializePotentialDrag);
            };
            return ped;
        }

        static void MovePointer(GameObject over, Vector3 position, PointerEventData ped)
        {
            GameObject old = Input.s_Over;
            ped.delta = (Vector2)(position - Input.s_Position);
            Input.s_Over = over;
            Input.s_Position = position;
            ped.position = position;
            ped.pointerCurrentRaycast = new RaycastResult { gameObject = over, screenPosition = position, worldPosition = over.transform.position };
            if (old != over)
            {
                // The exit goes up the whole old hierarchy and the enter up the whole new one,
                // unlike Unity, which stops at the ancestor both objects share and sends nothing
                // to the shared ancestors.
                if (old != null) ExecuteEvents.ExecuteHierarchy(old, ped, ExecuteEvents.pointerExitHandler);
                ped.pointerEnter = over;
                ExecuteEvents.ExecuteHierarchy(over, ped, ExecuteEvents.pointerEnterHandler);
            }
        }

        static void Release(GameObject over, PointerEventData ped, bool click)
        {
            Input.s_Held = false;
            Input.s_Up = true;
            Input.s_Dispatch = () =>
            {
                if (ped.pointerPress != null) ExecuteEvents.Execute(ped.pointerPress, ped, ExecuteEvents.pointerUpHandler);
                GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
                // The click fires without checking eligibleForClick, unlike Unity, which sends a
                // click only while the press is still eligible for one.
                if (click && ped.pointerPress == clickHandler && clickHandler != null)
                {
                    ped.clickCount = 1;
                    ExecuteEvents.Execute(clickHandler, ped, ExecuteEvents.pointerClickHandler);
                }
                else if (!click)
                {
                    // The drop is sent on every release that is not a click, even when no drag
                    // began, unlike Unity, which sends a drop only when a drag is under way.
                    ExecuteEvents.ExecuteHierarchy(over, ped, ExecuteEvents.dropHandler);
                }
                if (ped.pointerDrag != null && ped.dragging) ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.endDragHandler);
                ped.dragging = false;
                ped.pointerPress = null;
                ped.pointerDrag = null;
            };
        }

        // drag: press over one object, move to the other over a few frames, release over it.
        static void Drag(string rest, StringBuilder o)
        {
            string fromPath = NextToken(rest, out rest);
            string toPath = NextToken(rest, out rest);
            GameObject from = Find(fromPath, o), to = Find(toPath, o);
            if (from == null || to == null) { Frame(); return; }
            if (!from.activeInHierarchy || !to.activeInHierarchy)
            {
                o.AppendLine("not active: " + (from.activeInHierarchy ? toPath : fromPath));
                Frame();
                return;
            }
            Vector3 start = from.transform.position, end = to.transform.position;
            // The pointer must be seen to move even when both objects sit at the same stored position.
            if ((end - start).magnitude < 10f) end = start + new Vector3(100f, 0f, 0f);
            PointerEventData ped = Press(from);
            Frame();
            for (int i = 1; i <= DragMoveFrames; i++)
            {
                GameObject over = i <= DragMoveFrames / 2 ? from : to;
                Vector3 p = Vector3.Lerp(start, end, (float)i / DragMoveFrames);
                bool first = i == 1;
                Input.s_Dispatch = () =>
                {
                    MovePointer(over, p, ped);
                    if (ped.pointerDrag == null) return;
                    if (first)
                    {
                        // The drag begins on the first move whatever the distance, unlike Unity,
                        // which begins a drag only once the pointer has moved past the event
                        // system's drag threshold.
                        ped.dragging = true;
                        ped.eligibleForClick = false;
                        ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.beginDragHandler);
                    }
                    ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.dragHandler);
                };
                Frame();
            }
            Release(to, ped, false);
            Frame();
            Input.s_Over = null;
            Frame();
            o.AppendLine("dragged " + fromPath + " -> " + toPath);
        }

        // type: sets an input field's text as a person would type it, then ends the edit.
        static void TypeCommand(string rest, StringBuilder o)
        {
            string path = NextToken(rest, out rest);
            string text = rest.Length >= 2 && rest[0] == '"' && rest[rest.Length - 1] == '"' ? rest.Substring(1, rest.Length - 2) : rest;
            GameObject go = Find(path, o);
            if (go == null) return;
            if (!go.activeInHierarchy) { o.AppendLine("not active: " + path); return; }
            InputField field = (InputField)go.FindComponent(typeof(InputField));
            TMPro.TMP_InputField tmp = (TMPro.TMP_InputField)go.FindComponent(typeof(TMPro.TMP_InputField));
            if (field != null && field.IsInteractable()) field.TypeText(text);
            else if (tmp != null && tmp.IsInteractable()) tmp.TypeText(text);
            else
            {
                o.AppendLine(field != null || tmp != null ? "not interactable: " + path : "no input field: " + path);
                return;
            }
            o.AppendLine("typed " + path);
        }

        // call: a public method of a component, as an event wired in the editor would call it.
        static void Call(string rest, StringBuilder o)
        {
            List<string> t = Tokens(rest);
            if (t.Count < 3) { o.AppendLine("usage: call <path> <Component> <Method> [args...]"); return; }
            GameObject go = Find(t[0], o);
            if (go == null) return;
            Component target = null;
            foreach (Component c in go.m_Components)
                if (c.IsAlive && (c.GetType().Name == t[1] || c.GetType().FullName == t[1])) { target = c; break; }
            // None made yet: made as game code's GetComponent(Type) would, for a component type of that name.
            if (target == null)
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = a.GetType(t[1]);
                    if (type != null && World.CanAdd(type)) { target = go.GetComponent(type); break; }
                }
            if (target == null) { o.AppendLine("no component " + t[1] + " on " + t[0]); return; }
            List<string> args = t.GetRange(3, t.Count - 3);
            MethodInfo method = null;
            object[] values = null;
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                if (m.Name != t[2] || m.IsGenericMethodDefinition || m.GetParameters().Length != args.Count) continue;
                values = Convert(m.GetParameters(), args);
                if (values != null) { method = m; break; }
            }
            if (method == null) { o.AppendLine("no method " + t[1] + "." + t[2] + " taking " + args.Count + " argument(s) as given"); return; }
            object result;
            try
            {
                result = method.Invoke(method.IsStatic ? null : target, values);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                o.AppendLine("exception: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && target is MonoBehaviour)
            {
                ((MonoBehaviour)target).StartCoroutine(routine);
                o.AppendLine("started " + t[1] + "." + t[2]);
            }
            else if (method.ReturnType != typeof(void)) o.AppendLine(result == null ? "null" : System.Convert.ToString(result, CultureInfo.InvariantCulture));
            else o.AppendLine("called " + t[1] + "." + t[2]);
        }

        static object[] Convert(ParameterInfo[] ps, List<string> args)
        {
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type type = ps[i].ParameterType;
                string a = args[i];
                try
                {
                    if (type == typeof(string)) values[i] = a;
                    else if (type.IsEnum) values[i] = Enum.Parse(type, a, true);
                    else if (type == typeof(bool)) values[i] = bool.Parse(a);
                    else if (type.IsPrimitive || type == typeof(decimal)) values[i] = System.Convert.ChangeType(a, type, CultureInfo.InvariantCulture);
                    else if (a == "null" && !type.IsValueType) values[i] = null;
                    else if (type == typeof(GameObject)) values[i] = World.Lookup(a, false);
                    else return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return values;
        }

        static void WaitCommand(string rest, StringBuilder o)
        {
            string n = NextToken(rest, out rest);
            int frames;
            if (n.Length == 0) frames = WaitUntilIdle();
            else
            {
                if (!int.TryParse(n, out frames) || frames < 0) { o.AppendLine("usage: wait [frames]"); return; }
                for (int i = 0; i < frames && !s_QuitRequested; i++) Loop.RunFrame();
            }
            o.AppendLine("waited " + frames + " frames");
        }

        // key: presses a key for one frame (e.g. Escape, the phone's back button) and releases it on the next.
        static void KeyCommand(string rest, StringBuilder o)
        {
            string name = NextToken(rest, out rest);
            KeyCode key;
            if (!Enum.TryParse(name, true, out key)) { o.AppendLine("unknown key: " + name); return; }
            Input.PressKey(key);
            Frame();
            Input.ReleaseKey(key);
            Frame();
            o.AppendLine("pressed " + key);
        }
    }
}
