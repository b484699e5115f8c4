/*
 * Loads tab-separated tables, from a downloaded file when one is registered and from Resources
 * under Table/ otherwise. Each line becomes an object whose public fields are named by the header
 * row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 读表: Table/表名, 以tab分隔,首行为字段名
/// </summary>
public static class TableParser
{
    private static Dictionary<string, string> s_pathDic = new Dictionary<string, string>();

    //非fromResources时为下载到persistentDataPath的文件
    public static void AddTablePathList(string path, bool fromResources)
    {
        // Keyed by file name without extension, so a later registration of the same name replaces
        // the earlier one; null marks Resources.
        s_pathDic[Path.GetFileNameWithoutExtension(path)] = fromResources ? null : Application.persistentDataPath + "/" + path;
    }

    public static string ReadText(string name)
    {
        string file;
        if (s_pathDic.TryGetValue(name, out file) && file != null)
        {
            return File.ReadAllText(file);
        }
        // For a name missing from Resources, Load returns null and .text throws.
        return Resources.Load<TextAsset>("Table/" + name).text;
    }

    public static T[] Parse<T>(string text) where T : new()
    {
        List<T> rows = new List<T>();
        if (string.IsNullOrEmpty(text))
        {
            return rows.ToArray();
        }
        // Carriage returns are stripped so CRLF files split cleanly on newlines.
        string[] lines = text.Replace("\r", string.Empty).Split('\n');
        string[] names = lines[0].Split('\t');
        FieldInfo[] fields = new FieldInfo[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // A header name with no matching public field gives null, and that column is skipped.
            fields[i] = typeof(T).GetField(names[i].Trim());
        }
        for (int l = 1; l < lines.Length; l++)
        {
            if (lines[l].Length == 0)
            {
                continue;
            }
            string[] cells = lines[l].Split('\t');
            T row = new T();
            // Cells beyond the header are ignored, and missing trailing cells leave their fields
            // at default values.
            for (int i = 0; i < cells.Length && i < fields.Length; i++)
            {
                // Empty cells leave the field at its default, except string fields, which get the
                // empty string. For example, an empty int cell stays 0 instead of failing in
                // ChangeType.
                if (fields[i] != null && (cells[i].Length > 0 || fields[i].FieldType == typeof(string)))
                {
                    fields[i].SetValue(row, Convert.ChangeType(cells[i], fields[i].FieldType, CultureInfo.InvariantCulture));
                }
            }
            rows.Add(row);
        }
        return rows.ToArray();
    }
}
