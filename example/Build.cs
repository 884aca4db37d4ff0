// What the scene files would hold: helpers that make objects, UI and assets in code.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    public static T Obj<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Obj<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// An object with an Image and a Button wired to onClick.
    public static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Image>();
        Button b = g.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    public static AudioClip[] Clips(params string[] names) { return System.Array.ConvertAll(names, Clip); }

    public static Sprite Spr(string name) { return new Sprite { name = name }; }

    /// The scene's camera and its canvas.
    public static CanvasScaler Stage()
    {
        Obj<Camera>("Main Camera");
        CanvasScaler canvas = Obj<CanvasScaler>("Canvas");
        canvas.referenceResolution = new Vector2(960, 640);
        return canvas;
    }

    /// The shared stage picker item: StageItem, a Button to PickMe and its number.
    public static GameObject StageItemPrefab()
    {
        return Engine.Asset(() =>
        {
            GameObject g = Obj("StageItem");
            StageItem item = g.AddComponent<StageItem>();
            g.AddComponent<Image>();
            g.AddComponent<Button>().onClick.AddListener(item.PickMe);
            item.myNumber = Label("Number", g);
            return g;
        });
    }

    /// A level's `_Pregame`: LevelPregame with its stage container.
    public static GameObject Pregame(GameObject parent, GameObject control)
    {
        LevelPregame p = Obj<LevelPregame>("_Pregame", parent);
        p.lvControl = control;
        p.stageContainer = Obj("Stages", p.gameObject);
        p._PRFStageItem = StageItemPrefab();
        return p.gameObject;
    }
}
