// The scenes a Unity build would hold, built in code: each builder makes
// its objects inactive, sets the fields and listeners a scene would hold, then activates them.
using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The game server's address, as the client names it.</summary>
    public const string ServerUrl = "http://203.0.113.10:9097";

    /// <summary>Registers each scene's builder under the name the code loads it by.</summary>
    public static void Register()
    {
        SceneManager.Builders["Loader"] = BuildLoader;
        SceneManager.Builders["wheel"] = BuildWheel;
    }

    /// <summary>A new UI object under the parent, with the given components.</summary>
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A new root object, inactive until its scene is complete.</summary>
    static GameObject Root(string name)
    {
        GameObject go = Obj(name, null);
        go.SetActive(false);
        return go;
    }

    static Text Label(Transform parent, string name, string text)
    {
        Text label = Obj(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(Transform parent, string name, UnityAction onClick)
    {
        Button button = Obj(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        UnityEventTools.AddPersistentListener(button.onClick, onClick);
        return button;
    }

    /// <summary>Puts objects (made for a component's fields) under the panel they belong to.</summary>
    static void Under(Component parent, params Component[] children)
    {
        foreach (Component c in children) c.transform.SetParent(parent.transform, false);
    }

    static void Under(GameObject parent, params GameObject[] children)
    {
        foreach (GameObject c in children) c.transform.SetParent(parent.transform, false);
    }
}
