using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Marks a field read as a value: a number, string, bool, Vector3 or list of them.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class JsonPrimitiveAttribute : Attribute { }

/// <summary>
/// Marks a field read as an object, or a list of objects, whose own marked fields are read.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class JsonNestedAttribute : Attribute { }

/// <summary>
/// Fills the marked fields found in the JSON, by field name; other fields stay as they are.
/// </summary>
public static class JsonNestedSerializer {
	public static T FromJSON<T>(string p_json) {
		using (JsonDocument document = JsonDocument.Parse(p_json)) {
			return (T)Fill(Activator.CreateInstance(typeof(T)), document.RootElement);
		}
	}

	private static object Fill(object p_target, JsonElement p_json) {
		foreach (FieldInfo field in p_target.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
			JsonElement value;
			if (!p_json.TryGetProperty(field.Name, out value)) continue;
			if (field.IsDefined(typeof(JsonPrimitiveAttribute), true)) field.SetValue(p_target, Read(field.FieldType, value, false));
			else if (field.IsDefined(typeof(JsonNestedAttribute), true)) field.SetValue(p_target, Read(field.FieldType, value, true));
		}
		return p_target;
	}

	private static object Read(Type p_type, JsonElement p_json, bool p_nested) {
		if (p_type.IsGenericType && p_type.GetGenericTypeDefinition() == typeof(List<>)) {
			IList list = (IList)Activator.CreateInstance(p_type);
			foreach (JsonElement item in p_json.EnumerateArray()) list.Add(Read(p_type.GetGenericArguments()[0], item, p_nested));
			return list;
		}
		if (p_nested) return Fill(Activator.CreateInstance(p_type), p_json);
		if (p_type == typeof(Vector3)) return new Vector3(p_json.GetProperty("x").GetSingle(), p_json.GetProperty("y").GetSingle(), p_json.GetProperty("z").GetSingle());
		if (p_type == typeof(string)) return p_json.GetString();
		if (p_type == typeof(bool)) return p_json.GetBoolean();
		return Convert.ChangeType(p_json.GetDouble(), p_type);
	}
}
