// Stand-in for Easy Save 2 (ES2), written for this project: a small working replacement that really saves to files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// Keys are "file?tag=name": the file is a save file in Application.persistentDataPath
/// (stored as "file.es2"), the tag an entry in it. A key without "?tag=" names the whole file.
/// Each save file is a JSON object with one "tag": value line per tag, rewritten on every Save
/// or Delete.
/// Values: bool, int, float, string and other primitives, enums, lists and arrays, and any other
/// class or struct (Vector3, ItemSaveInfo, ...) by its public fields, its [SerializeField]
/// fields and its public read/write properties.
/// Loading a missing tag logs a warning (the real ES2 throws) and returns default(T), or an
/// empty list for LoadList.
/// </summary>
public static class ES2
{
    private const string TagMark = "?tag=";
    private const string Extension = ".es2";

    private static readonly JsonSerializerOptions LeafOptions = new JsonSerializerOptions
    {
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
    };

    private static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions
    {
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    // ---- public API (only what the game calls) ----

    public static void Save<T>(T value, string key)
    {
        Write(key, ToNode(value, typeof(T)));
    }

    public static void Save<T>(List<T> value, string key)
    {
        Write(key, ToNode(value, typeof(List<T>)));
    }

    public static T Load<T>(string key)
    {
        if (!TryRead(key, out JsonNode node))
        {
            Debug.LogWarning("ES2.Load: no data saved at \"" + key + "\"; returning default.");
            return default(T);
        }
        try
        {
            return (T)FromNode(node, typeof(T));
        }
        catch (Exception e)
        {
            Debug.LogError("ES2.Load: \"" + key + "\" is not a " + typeof(T).Name + ": " + e.Message);
            return default(T);
        }
    }

    public static List<T> LoadList<T>(string key)
    {
        if (!TryRead(key, out JsonNode node))
        {
            Debug.LogWarning("ES2.LoadList: no data saved at \"" + key + "\"; returning an empty list.");
            return new List<T>();
        }
        try
        {
            return (List<T>)FromNode(node, typeof(List<T>)) ?? new List<T>();
        }
        catch (Exception e)
        {
            Debug.LogError("ES2.LoadList: \"" + key + "\" is not a list of " + typeof(T).Name + ": " + e.Message);
            return new List<T>();
        }
    }

    /// <summary>True when the tag is saved, or, for a key without a tag, when the file exists.</summary>
    public static bool Exists(string key)
    {
        ParseKey(key, out string path, out string tag);
        if (tag == null)
        {
            return File.Exists(path);
        }
        JsonObject entries = ReadFile(path);
        return entries != null && entries.ContainsKey(tag);
    }

    /// <summary>Deletes one tag, or, for a key without a tag, the whole file with all its tags.</summary>
    public static void Delete(string key)
    {
        ParseKey(key, out string path, out string tag);
        if (tag == null)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            return;
        }
        JsonObject entries = ReadFile(path);
        if (entries != null && entries.Remove(tag))
        {
            WriteFile(path, entries);
        }
    }

    /// <summary>Deletes every save file this class wrote in the save folder.</summary>
    public static void DeleteDefaultFolder()
    {
        string folder = Application.persistentDataPath;
        if (!Directory.Exists(folder))
        {
            return;
        }
        foreach (string file in Directory.GetFiles(folder, "*" + Extension, SearchOption.AllDirectories))
        {
            File.Delete(file);
        }
    }

    // ---- files ----

    private static void ParseKey(string key, out string path, out string tag)
    {
        if (key == null)
        {
            throw new ArgumentNullException(nameof(key));
        }
        int mark = key.IndexOf(TagMark, StringComparison.Ordinal);
        string file = mark < 0 ? key : key.Substring(0, mark);
        tag = mark < 0 ? null : key.Substring(mark + TagMark.Length);
        if (file.Length == 0)
        {
            file = "defaultFile";
        }
        path = Path.Combine(Application.persistentDataPath, file + Extension);
    }

    private static bool TryRead(string key, out JsonNode node)
    {
        ParseKey(key, out string path, out string tag);
        JsonObject entries = ReadFile(path);
        node = null;
        // A key without a tag keeps its single value under the empty tag.
        return entries != null && entries.TryGetPropertyValue(tag ?? string.Empty, out node);
    }

    private static void Write(string key, JsonNode node)
    {
        ParseKey(key, out string path, out string tag);
        JsonObject entries = ReadFile(path) ?? new JsonObject();
        entries[tag ?? string.Empty] = node;
        WriteFile(path, entries);
    }

    private static JsonObject ReadFile(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        try
        {
            return JsonNode.Parse(File.ReadAllText(path)) as JsonObject ?? new JsonObject();
        }
        catch (JsonException e)
        {
            Debug.LogError("ES2: save file " + path + " is unreadable and counts as empty: " + e.Message);
            return new JsonObject();
        }
    }

    private static void WriteFile(string path, JsonObject entries)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        var text = new System.Text.StringBuilder("{");
        string separator = "\n";
        foreach (KeyValuePair<string, JsonNode> entry in entries)
        {
            text.Append(separator).Append("  ").Append(JsonSerializer.Serialize(entry.Key, FileOptions))
                .Append(": ").Append(entry.Value == null ? "null" : entry.Value.ToJsonString(FileOptions));
            separator = ",\n";
        }
        File.WriteAllText(path, text.Append("\n}\n").ToString());
    }

    // ---- values ----

    private static bool IsLeaf(Type type)
    {
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
    }

    private static Type ElementType(Type type)
    {
        if (type.IsArray)
        {
            return type.GetElementType();
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            return type.GetGenericArguments()[0];
        }
        return null;
    }

    private static JsonNode ToNode(object value, Type type)
    {
        if (value == null)
        {
            return null;
        }
        type = value.GetType();
        if (IsLeaf(type))
        {
            return JsonSerializer.SerializeToNode(value, type, LeafOptions);
        }
        Type element = ElementType(type);
        if (element != null)
        {
            var array = new JsonArray();
            foreach (object item in (IList)value)
            {
                array.Add(ToNode(item, element));
            }
            return array;
        }
        var obj = new JsonObject();
        foreach (MemberInfo member in Members(type))
        {
            if (member is FieldInfo field)
            {
                obj[field.Name] = ToNode(field.GetValue(value), field.FieldType);
            }
            else
            {
                var property = (PropertyInfo)member;
                obj[property.Name] = ToNode(property.GetValue(value), property.PropertyType);
            }
        }
        return obj;
    }

    private static object FromNode(JsonNode node, Type type)
    {
        if (node == null)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        if (IsLeaf(type))
        {
            return node.Deserialize(type, LeafOptions);
        }
        Type element = ElementType(type);
        if (element != null)
        {
            JsonArray array = node.AsArray();
            if (type.IsArray)
            {
                Array result = Array.CreateInstance(element, array.Count);
                for (int i = 0; i < array.Count; i++)
                {
                    result.SetValue(FromNode(array[i], element), i);
                }
                return result;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (JsonNode item in array)
            {
                list.Add(FromNode(item, element));
            }
            return list;
        }
        JsonObject obj = node.AsObject();
        object value = Activator.CreateInstance(type, true);
        foreach (MemberInfo member in Members(type))
        {
            if (!obj.TryGetPropertyValue(member.Name, out JsonNode memberNode))
            {
                continue;
            }
            if (member is FieldInfo field)
            {
                field.SetValue(value, FromNode(memberNode, field.FieldType));
            }
            else
            {
                var property = (PropertyInfo)member;
                property.SetValue(value, FromNode(memberNode, property.PropertyType));
            }
        }
        return value;
    }

    /// <summary>
    /// What is saved of a class or struct: public fields, [SerializeField] fields, and public
    /// properties with a public getter and setter (ItemSaveInfo keeps its data behind those).
    /// </summary>
    private static IEnumerable<MemberInfo> Members(Type type)
    {
        const BindingFlags instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(instance | BindingFlags.DeclaredOnly))
            {
                if (!field.IsInitOnly && !field.IsLiteral
                    && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                {
                    yield return field;
                }
            }
        }
        foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            if (property.GetIndexParameters().Length == 0
                && property.GetGetMethod() != null && property.GetSetMethod() != null)
            {
                yield return property;
            }
        }
    }
}
