/*
 * Runs script lines against the scene. Execute splits each line at its first space into a verb and
 * the rest, then either drives Engine and Input directly or goes through Find, which resolves an
 * object path and reports a miss to the output. Pointer and Drag build one PointerEventData at the
 * target's position and pass it to the Down, Up, Click, Enter and Exit senders and to Send, which
 * delivers it to the nearest object up the parent chain that handles it. Input commands end by
 * advancing one frame, so their effects apply before the next line. Show and Describe print an
 * object tree with the values its components hold.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The start's input: one command a line (README.md lists them). Pointer commands call the event
// handlers of the named object (or of its nearest parent that has one), as the event system does.
public static class Commands
{
    public static void Execute(string line, TextWriter output)
    {
        // Trimming first makes indented lines and lines with trailing spaces parse the same. Blank
        // lines and lines starting with '#' are skipped without output.
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        // Only the first space separates the verb, so the rest keeps its inner spaces: "click
        // Canvas/Play Button" gives verb "click" and rest "Canvas/Play Button". A line with no
        // space has an empty rest.
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            // The duration is parsed with the invariant culture, so "1.5" reads as one and a half
            // in any locale.
            case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return;
            // Each key command applies its input change and then runs one frame, so scripts that
            // read input see it before the next line.
            case "key": Input.Press(Key(rest)); Engine.Frame(); return;
            case "hold": Input.Hold(Key(rest)); Engine.Frame(); return;
            case "release": Input.Release(Key(rest)); Engine.Frame(); return;
            case "scroll": Input.SetScroll(float.Parse(rest, CultureInfo.InvariantCulture)); Engine.Frame(); return;
            case "load": Engine.LoadScene(rest); return;
            // Find returns null for a missing path after printing the miss, and Show then returns
            // at once.
            case "show": Show(Find(rest, output), output); return;
            // Click sends down, up and click in that order on one event, as a press and release
            // over the object does. Rclick differs only in the button it reports.
            case "click": Pointer(rest, output, PointerEventData.InputButton.Left, Down, Up, Click); return;
            case "rclick": Pointer(rest, output, PointerEventData.InputButton.Right, Down, Up, Click); return;
            case "down": Pointer(rest, output, PointerEventData.InputButton.Left, Down); return;
            case "up": Pointer(rest, output, PointerEventData.InputButton.Left, Up); return;
            case "enter": Pointer(rest, output, PointerEventData.InputButton.Left, Enter); return;
            case "exit": Pointer(rest, output, PointerEventData.InputButton.Left, Exit); return;
            case "drag": Drag(rest, output); return;
            case "set": SetValue(rest, output); return;
            default: output.WriteLine("unknown command: " + verb); return;
        }
    }

    /// <summary>
    /// The parse ignores case, so "space" and "Space" both give KeyCode.Space. A name that is not a
    /// KeyCode member makes Enum.Parse throw.
    /// </summary>
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

    /// <summary>
    /// Each sender wraps one pointer interface, so Pointer can take them as a list of steps and run
    /// them in the order given.
    /// </summary>
    static readonly Action<GameObject, PointerEventData> Down = (o, e) => Send<IPointerDownHandler>(o, h => h.OnPointerDown(e));
    static readonly Action<GameObject, PointerEventData> Up = (o, e) => Send<IPointerUpHandler>(o, h => h.OnPointerUp(e));
    static readonly Action<GameObject, PointerEventData> Click = (o, e) => Send<IPointerClickHandler>(o, h => h.OnPointerClick(e));
    static readonly Action<GameObject, PointerEventData> Enter = (o, e) => Send<IPointerEnterHandler>(o, h => h.OnPointerEnter(e));
    static readonly Action<GameObject, PointerEventData> Exit = (o, e) => Send<IPointerExitHandler>(o, h => h.OnPointerExit(e));

    static GameObject Find(string path, TextWriter output)
    {
        // Surrounding double quotes are stripped, so a quoted path and the bare path find the same
        // object.
        GameObject found = Engine.FindByPath(path.Trim('"'));
        if (found == null) output.WriteLine("no object at " + path);
        return found;
    }

    static PointerEventData Event(GameObject target, PointerEventData.InputButton button)
    {
        // The pointer is put at the object's world position, both for Input and as the event's own
        // position, so handlers that read either see the same point.
        Vector3 position = target.transform.position;
        Input.SetMousePosition(position);
        // The event is made without an EventSystem and carries only the fields set here.
        return new PointerEventData(null) { button = button, position = position };
    }

    static void Pointer(string path, TextWriter output, PointerEventData.InputButton button, params Action<GameObject, PointerEventData>[] steps)
    {
        GameObject target = Find(path, output);
        if (target == null) return;
        // An inactive object is refused with a message and gets no events and no frame. Drag has
        // no such check.
        if (!target.activeInHierarchy) { output.WriteLine(path + " is inactive"); return; }
        PointerEventData data = Event(target, button);
        foreach (var step in steps) step(target, data);
        // All steps run within one frame, and the frame advances only once, after the last step.
        Engine.Frame();
    }

    // Drags the object at the first path and drops it on the object at the second. Paths with
    // spaces are quoted.
    static void Drag(string rest, TextWriter output)
    {
        string[] paths = SplitPaths(rest);
        if (paths.Length != 2) { output.WriteLine("drag takes two paths"); return; }
        GameObject from = Find(paths[0], output), to = Find(paths[1], output);
        if (from == null || to == null) return;
        // One event object serves the whole drag, so later handlers see its pointerDrag and the
        // position it is moved to.
        PointerEventData data = Event(from, PointerEventData.InputButton.Left);
        data.pointerDrag = from;
        Down(from, data);
        Send<IBeginDragHandler>(from, h => h.OnBeginDrag(data));
        Send<IDragHandler>(from, h => h.OnDrag(data));
        // A frame passes between the start of the drag and the move, and again before the drop, so
        // per-frame scripts see the dragged state at both points.
        Engine.Frame();
        Input.SetMousePosition(to.transform.position);
        data.position = to.transform.position;
        Enter(to, data);
        Send<IDragHandler>(from, h => h.OnDrag(data));
        Engine.Frame();
        // The drop goes to the target, or its nearest handling parent, before pointer-up and
        // end-drag go to the dragged object.
        Send<IDropHandler>(to, h => h.OnDrop(data));
        Up(from, data);
        Send<IEndDragHandler>(from, h => h.OnEndDrag(data));
        Engine.Frame();
    }

    // Sets the slider or dropdown at the path to a value, as dragging or picking it does.
    static void SetValue(string rest, TextWriter output)
    {
        // The value is the last space-separated word and everything before it is the path, so
        // paths with spaces need no quotes here: "Menu/BGM Slider 0.5" sets "Menu/BGM Slider" to
        // 0.5. With no space at all, the line is dropped without a message.
        int space = rest.LastIndexOf(' ');
        GameObject target = space < 0 ? null : Find(rest.Substring(0, space), output);
        if (target == null) return;
        string value = rest.Substring(space + 1);
        // A Slider wins over a dropdown on the same object. The slider value is parsed invariantly
        // and the dropdown index as an int.
        if (target.TryGetComponent(out Slider s)) s.value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (target.TryGetComponent(out TMP_Dropdown d)) d.value = int.Parse(value);
        else output.WriteLine("no slider or dropdown at " + rest.Substring(0, space));
        // The frame runs even when neither component was found.
        Engine.Frame();
    }

    static string[] SplitPaths(string rest)
    {
        // Without quotes, any run of spaces separates paths. Once a quote appears, only quotes
        // separate: '"A B" C' splits into "", "A B" and " C", which trim and filter to "A B" and
        // "C". Unquoted text between quotes stays one path.
        if (!rest.Contains('"')) return rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return rest.Split('"').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
    }

    // Calls the handlers on the object, or else on its nearest parent that has one.
    static void Send<T>(GameObject target, Action<T> call) where T : class
    {
        // Walks from the object up through its parents and stops at the first level that has at
        // least one active, enabled MonoBehaviour implementing T. Every such handler on that level
        // is called, none above it. If no level has one, nothing is called.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            // ToList collects the handlers before any is called, so a handler that changes the
            // object's components does not change this round.
            var handlers = t.GetComponents<MonoBehaviour>().Where(c => c is T && c.isActiveAndEnabled).Cast<T>().ToList();
            if (handlers.Count == 0) continue;
            handlers.ForEach(call);
            return;
        }
    }

    public static void Show(GameObject root, TextWriter output, int depth = 0)
    {
        if (root == null) return;
        // Each depth level indents two spaces, so a grandchild starts with four. Only objects
        // whose own active flag is off are marked inactive, not those hidden by an inactive
        // parent.
        output.WriteLine(new string(' ', depth * 2) + root.name + (root.activeSelf ? "" : " (inactive)") + Describe(root));
        foreach (Transform child in root.transform) Show(child.gameObject, output, depth + 1);
    }

    // The values the components keep, as the start prints them.
    static string Describe(GameObject obj)
    {
        // Each component adds at most one part, chosen by the first case it matches, so the order
        // of cases matters. A disabled Slider prints its value, not "disabled": the last Behaviour
        // case only catches behaviours no earlier case took.
        var parts = new List<string>();
        foreach (Component c in obj.GetComponents<Component>())
        {
            switch (c)
            {
                // Alpha is printed only when the text colour is not fully opaque.
                case TMP_Text t: parts.Add("text=\"" + t.text + "\"" + (t.color.a < 1f ? " alpha=" + F(t.color.a) : "")); break;
                case Slider s: parts.Add("value=" + F(s.value)); break;
                case Toggle t: parts.Add("on=" + t.isOn); break;
                case TMP_Dropdown d: parts.Add("option=" + d.value); break;
                // An Image is listed only when partly filled. A full Image falls through to the
                // later cases.
                case Image i when i.fillAmount < 1f: parts.Add("fill=" + F(i.fillAmount)); break;
                case CanvasGroup g: parts.Add("alpha=" + F(g.alpha)); break;
                case AudioSource a when a.clip != null: parts.Add("clip=" + a.clip.name + (a.isPlaying ? " playing" : "") + " volume=" + F(a.volume)); break;
                case TimeSystem s: parts.Add("day=" + s.CurrentDate + " time=" + s.CurrentTime + " timeScale=" + F(Time.timeScale)); break;
                case CameraController v: parts.Add(v.isExploreMod ? "map view" : "train view"); break;
                case CinemachineVirtualCamera v: parts.Add("priority=" + v.Priority + " size=" + F(v.m_Lens.OrthographicSize)); break;
                case CinemachineTransposer t: parts.Add("offset=(" + F(t.m_FollowOffset.x) + ", " + F(t.m_FollowOffset.y) + ")"); break;
                case TrainCar t: parts.Add("car=" + t.soTrainCar?.name); break;
                case InventoryCard k: parts.Add("card=" + k.soTrainCar?.name); break;
                // Two private flags are read. The button is reported only when either is false,
                // and an interactable button adds nothing.
                case GUIButton g when !Field<bool>(g, "interactable") || !Field<bool>(g, "checkedInteractable"): parts.Add("not interactable"); break;
                case AudioManager a: parts.Add("bgm=" + F(a.GetVolume(AudioManager.EAudioGroupType.BGM)) + " sfx=" + F(a.GetVolume(AudioManager.EAudioGroupType.SFX))); break;
                case SaveManager m: parts.Add("driver=" + m.trainDriver + " clears=" + m.gameClearCount + (m.isTuto ? " tutorial" : "") + (m.isLoadSavedFile ? " saved run" : "")); break;
                case ScreenSetting: parts.Add("screen=" + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full" : " windowed")); break;
                case CreditController r: parts.Add("y=" + F(Field<RectTransform>(r, "creditContents").anchoredPosition.y)); break;
                case TestEndingTrigger e: parts.Add("fov=" + F(e._camera.fieldOfView) + " storm x=" + F(e._storm.position.x)); break;
                case GUIExploreNode n when n.canClick: parts.Add("node=\"" + GameManager.GetLocalizingString(n.Data.nodeTitle, n.Data.nodeTitle_eng) + "\" " + n.Data.environment + (n.IsDiscovered ? " discovered" : "") + (n.isVisited ? " visited" : "") + " events=" + n.Data.eventList[0].eventCount); break;
                case ExploreEdge e when e.isLinked: parts.Add("route " + e.environment + " length=" + F(e.distance) + (e.isStorm ? " storm" : "")); break;
                case ExploreMapTrainMovement m: parts.Add("at=" + m.currentNode?.name + " next=" + m.nextActiveNode?.name + " destination=" + Field<ExploreNode>(m, "destinationNode")?.name + " speed=" + F(m.GetSpeed()) + " icon=(" + F(m.transform.GetChild(0).position.x) + ", " + F(m.transform.GetChild(0).position.y) + ")"); break;
                case ExplorePathTime t: parts.Add("route time=" + F(t.pathTime) + " next stop=" + F(t.nextNodeTime)); break;
                case EnvironmentData d: parts.Add("region=" + Field<global::Environment>(d, "curEnvironment")); break;
                case StormController s: parts.Add("storm column=" + Field<int>(s, "index") + " x=" + F(s.transform.Find("Graphics").position.x)); break;
                // Counts the fog texture's pixels whose alpha is above zero.
                case FogOfWar f: parts.Add("cleared=" + f.fogOfWarTexture.GetPixels().Count(p => p.a > 0) + "px"); break;
                case GUIExploreMap g when g.canReservation: parts.Add("reserving"); break;
                case Behaviour b when !b.enabled: parts.Add(b.GetType().Name + " disabled"); break;
            }
        }
        // Objects scaled to zero, as the closed menu and tooltip popups are, get this flag even
        // when no component adds a part.
        if (obj.transform.localScale == Vector3.zero) parts.Add("scale=0");
        // Parts are joined by two spaces and the whole starts with two spaces, so the result can
        // follow the object's name directly.
        return parts.Count == 0 ? "" : "  " + string.Join("  ", parts);
    }

    /// <summary>
    /// Reads a non-public instance field by name. GetField with these flags does not return private
    /// fields declared on a base class, so the field must belong to the object's own type.
    /// </summary>
    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    /// <summary>
    /// Prints at most two decimals, drops trailing zeros and uses a dot in every locale: 0.5 prints
    /// "0.5", 1 prints "1" and 0.333 prints "0.33".
    /// </summary>
    static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
}
