// A small stand-in for the NGUI widgets that the scripts use; it draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();
    public int manualHeight;

    void Awake() { list.Add(this); }
}
