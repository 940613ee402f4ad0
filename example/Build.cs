using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers the host's scene and prefab code builds objects with.
/// </summary>
public static class Build
{
    /// <summary>A new object, under parent when given, with a tag and its components.</summary>
    public static GameObject Obj(string name, GameObject parent = null, string tag = null, params Type[] components)
    {
        GameObject obj = new GameObject(name);
        if (parent != null) obj.transform.SetParent(parent.transform, false);
        if (tag != null) obj.tag = tag;
        foreach (Type type in components) obj.AddComponent(type);
        return obj;
    }

    /// <summary>The same, placed at a world position.</summary>
    public static GameObject At(string name, Vector3 position, GameObject parent = null, string tag = null, params Type[] components)
    {
        GameObject obj = Obj(name, parent, tag, components);
        obj.transform.position = position;
        return obj;
    }

    /// <summary>A UI label.</summary>
    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A UI image.</summary>
    public static Image Img(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    /// <summary>A button object carrying the given script(s).</summary>
    public static GameObject Button(string name, GameObject parent, params Type[] components)
    {
        GameObject obj = Obj(name, parent, null, components);
        obj.AddComponent<Button>();
        obj.AddComponent<Image>();
        return obj;
    }
}
