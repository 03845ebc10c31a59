/*
 * Registry of UI panels. Awake initialises every panel in openlist and stores it under its
 * GameObject name in a static dictionary. Any code can then open a panel by name or fetch it by
 * name and type.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Manager : MonoBehaviour
{
    public UI_Base[] openlist;
    private static Dictionary<string, UI_Base> uilist = new Dictionary<string, UI_Base>();

    void Awake()
    {
        // The dictionary is static and outlives a scene reload, so it is cleared first. Two panels
        // with the same name would make Add throw.
        uilist.Clear();
        for (int i = 0; i < openlist.Length; i++)
        {
            openlist[i].Init();

            uilist.Add(openlist[i].gameObject.name, openlist[i]);
        }
    }

    public static void OpenUI(string name)
    {
        if (uilist.ContainsKey(name))
        {
            uilist[name].Show();
        }
    }

    public static T GetUI<T>(string name) where T : UI_Base
    {
        // This throws if the name is missing or the panel is not a T, while OpenUI ignores unknown
        // names.
        return (T)uilist[name];
    }
}
