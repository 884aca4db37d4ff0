// The host: registers the scenes in build order, runs frames and plays a player's typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host builds every scene from code through Engine, so the only way into the game here is Start
/// followed by Do, once per typed line.
/// </summary>
public static class Host
{
    /// <summary>
    /// Start registers the eight scene builders under the names the game loads: Home, then LEV0 to
    /// LEV6. Only then does it load the requested scene and run one Engine.Frame, so the new scene
    /// gets a frame before the first command.
    /// </summary>
    public static void Start(string scene = "Home")
    {
        Engine.Reset();
        Engine.AddScene("Home", Scenes.Home);
        Engine.AddScene("LEV0", Scenes.Cupid);
        Engine.AddScene("LEV1", Scenes.MM);
        Engine.AddScene("LEV2", Scenes.LK);
        Engine.AddScene("LEV3", Scenes.DF);
        Engine.AddScene("LEV4", Scenes.HM);
        Engine.AddScene("LEV5", Scenes.PS);
        Engine.AddScene("LEV6", Scenes.Trick);
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Do(string line)
    {
        // Splitting drops empty entries, so "click   Play" gives the words click and Play, and a
        // blank or all-space line gives none and does nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Neither wait nor quit gets the frames that follow other commands. Wait hands its
        // seconds, read in invariant culture, to Engine.Run. Quit only sets the flag that
        // Program's read loop checks before it reads the next line.
        if (w[0] == "wait") { Engine.Safe(() => Engine.Run(F(w[1]))); return; }
        if (w[0] == "quit") { Engine.quit = true; return; }
        // Every other command runs inside Engine.Safe and is followed by one frame. If that frame
        // leaves a scene load pending, a second frame runs, so the next command sees the new
        // scene.
        Engine.Safe(() => Command(w, line));
        Engine.Frame();
        if (Engine.SceneLoading) Engine.Frame();
    }

    static void Command(string[] w, string line)
    {
        switch (w[0])
        {
            case "show": Show(); break;
            case "click":
                int n = 0;
                // A trailing number is read as an index only when there are at least three words.
                // So "click Play 1" picks the second Play button, while "click 3" looks for a
                // button named or labelled 3.
                bool numbered = w.Length > 2 && int.TryParse(w[^1], out n);
                // With an index, the name is the middle words rejoined with single spaces. Without
                // one, Rest keeps the rest of the line as typed.
                Click(numbered ? string.Join(" ", w, 1, w.Length - 2) : Rest(line, 1), n);
                break;
            // Send takes an optional argument made from everything after the third word. Arg turns
            // it into an int, a float or a string; when the argument is missing, null is sent.
            case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(Rest(line, 3)) : null); break;
            case "tap": Engine.Tap(); break;
            // Enum.Parse throws on a name that is not a KeyCode member, and that exception
            // surfaces inside Engine.Safe.
            case "key": Engine.Key(Enum.Parse<KeyCode>(w[1])); break;
            case "down": Pointer(w[1], null); break;
            case "move": Pointer(w[1], new Vector2(F(w[2]), F(w[3]))); break;
            case "up": Pointer(w[1], null, true); break;
            case "touch": Touch(Find(w[1]), Find(w[2]), "Enter"); break;
            case "untouch": Touch(Find(w[1]), Find(w[2]), "Exit"); break;
            case "tilt": Engine.Tilt(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
            case "type": Find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? Rest(line, 2) : ""; break;
            case "pick":
                Dropdown d = Find(w[1]).GetComponent<Dropdown>();
                d.value = int.Parse(w[2]);
                // Setting value alone is not relied on here: the handlers are invoked explicitly
                // with the new index.
                d.onValueChanged.Invoke(d.value);
                break;
            case "alert": EasyMobile.NativeUI.Press(int.Parse(w[1])); break;
            default: Engine.Print("error unknown command " + w[0]); break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" a half on any machine locale. Text that is not a number throws
    /// FormatException.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Rest cuts at the first space once per word it skips, then trims. For example, "send Orb Go
    /// 5" with 3 words skipped gives "5". The line must have more than that many words, or IndexOf
    /// returns -1 and Substring throws.
    /// </summary>
    static string Rest(string line, int words)
    {
        string s = line.Trim();
        for (int i = 0; i < words; i++) s = s.Substring(s.IndexOf(' ')).TrimStart();
        return s;
    }

    /// <summary>
    /// The int test comes first, so "5" is sent as int 5, "0.5" as float 0.5, and anything else as
    /// the string itself.
    /// </summary>
    static object Arg(string s)
    {
        if (int.TryParse(s, out int i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return s;
    }

    static GameObject Find(string name)
    {
        // GameObject.Find only returns active objects, so an inactive target fails here with its
        // name in the message.
        GameObject g = GameObject.Find(name);
        if (g == null) throw new ArgumentException("no active object " + name);
        return g;
    }

    static void Click(string name, int n)
    {
        // A candidate must be active, enabled and interactable. It matches by its object name, or
        // by the trimmed text of an active Text in Engine.Tree of it. Skip(n) counts matches in
        // Engine.All order, and onClick is then invoked directly rather than through pointer
        // events.
        Button b = Engine.All().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>())
            .Where(x => x != null && x.enabled && x.interactable && (x.gameObject.name == name
                || Engine.Tree(x.gameObject).Any(g => g.activeInHierarchy && g.GetComponent<Text>() != null && g.GetComponent<Text>().text.Trim() == name)))
            .Skip(n).FirstOrDefault();
        if (b == null) throw new ArgumentException("no button " + name);
        b.onClick.Invoke();
    }

    static void Pointer(string name, Vector2? to, bool up = false)
    {
        GameObject g = Find(name);
        // One event object serves every component. Down and up carry position zero; only move
        // carries the typed coordinates.
        PointerEventData e = new PointerEventData { position = to ?? Vector2.zero };
        foreach (Component c in Engine.Components(g))
        {
            // Within each component, down calls OnPointerDown before OnBeginDrag, and up calls
            // OnPointerUp before OnEndDrag.
            if (to != null) { if (c is IDragHandler d) d.OnDrag(e); }
            else if (!up)
            {
                if (c is IPointerDownHandler pd) pd.OnPointerDown(e);
                if (c is IBeginDragHandler bd) bd.OnBeginDrag(e);
            }
            else
            {
                if (c is IPointerUpHandler pu) pu.OnPointerUp(e);
                if (c is IEndDragHandler ed) ed.OnEndDrag(e);
            }
        }
    }

    static void Touch(GameObject a, GameObject b, string phase)
    {
        Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
        // If either collider is a trigger, both objects get trigger messages, each passed the
        // other's collider. Otherwise both get collision messages with a new, empty Collision2D.
        if (ca.isTrigger || cb.isTrigger)
        {
            // DontRequireReceiver lets an object without a matching handler ignore the message
            // instead of erroring.
            a.SendMessage("OnTrigger" + phase + "2D", cb, SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnTrigger" + phase + "2D", ca, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            a.SendMessage("OnCollision" + phase + "2D", new Collision2D(), SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnCollision" + phase + "2D", new Collision2D(), SendMessageOptions.DontRequireReceiver);
        }
    }

    static void Show()
    {
        foreach (GameObject g in Engine.All().Where(g => g.activeInHierarchy))
        {
            StringBuilder s = new StringBuilder();
            // Each ancestor adds two spaces, so a button's child Text prints one level deeper than
            // the button.
            for (Transform p = g.transform.parent; p != null; p = p.parent) s.Append("  ");
            s.Append(g.name);
            Text t = g.GetComponent<Text>();
            if (t != null) s.Append(" \"" + t.text.Replace("\n", "\\n") + "\"");
            Image i = g.GetComponent<Image>();
            // An unnamed sprite prints its rect size instead of a name, for example [64x64].
            if (i != null && i.sprite != null) s.Append(" [" + (i.sprite.name != "" ? i.sprite.name : i.sprite.rect.width + "x" + i.sprite.rect.height) + "]");
            // Alpha is printed only when it is below 1, so fully opaque images stay quiet.
            if (i != null && i.color.a < 1) s.Append(" alpha " + i.color.a.ToString(CultureInfo.InvariantCulture));
            Button b = g.GetComponent<Button>();
            if (b != null && !b.interactable) s.Append(" off");
            Coffee.UIExtensions.UIEffect fx = g.GetComponent<Coffee.UIExtensions.UIEffect>();
            if (fx != null && fx.enabled) s.Append(" effect");
            InputField f = g.GetComponent<InputField>();
            if (f != null) s.Append(" input \"" + f.text + "\"");
            Dropdown d = g.GetComponent<Dropdown>();
            if (d != null) s.Append(" value " + d.value);
            Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
            // Only objects with a Rigidbody2D print a position. It is the world position cast to
            // Vector2, so z is dropped.
            if (rb != null) s.Append(" at " + (Vector2)g.transform.position);
            Engine.Print(s.ToString());
        }
    }
}
