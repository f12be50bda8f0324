/*
 * Keeps a registry of live StringInfo labels, and UpdateString refreshes each one so every label
 * shows the current language.
 */
using System.Collections.Generic;
using UnityEngine;

public static class StringInfoManager
{
    public static List<StringInfo> StringList = new List<StringInfo>();

    public static void UpdateString()
    {
        foreach(var StrInfo in StringList)
        {
            StrInfo.UpdateString();
        }
    }
}
