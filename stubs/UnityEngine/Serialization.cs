// Stand-in for the Unity engine (UnityEngine): the serializer's rules (which fields are serialized, their defaults, copies for Instantiate, values from asset JSON).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serialization
	{
		/// <summary>
		/// Nesting stops after seven levels here; Unity's serializer allows ten.
		/// </summary>
		private const int MaxDepth = 7;
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		#region Serialized fields
		private static IEnumerable<FieldInfo> Fields(Type pType)
		{
			for (Type type = pType; type != null && type != typeof(object) && !IsEngineBase(type); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(Declared))
				{
					yield return field;
				}
			}
		}

		private static bool IsEngineBase(Type pType)
		{
			return pType == typeof(Object) || pType == typeof(Component) || pType == typeof(Behaviour) || pType == typeof(MonoBehaviour)
				|| pType == typeof(ScriptableObject) || pType == typeof(Transform) || pType == typeof(GameObject);
		}

		private static bool IsSerialized(FieldInfo pField)
		{
			if (pField.IsStatic || pField.IsInitOnly || pField.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			bool declared = pField.IsPublic || pField.IsDefined(typeof(SerializeField), false) || pField.DeclaringType.Assembly == typeof(Object).Assembly;
			return declared && IsSerializable(pField.FieldType);
		}

		private static bool IsSerializable(Type pType)
		{
			// Any value type passes, including structs without [Serializable] and nullable types,
			// which Unity does not serialize.
			if (pType.IsValueType || pType == typeof(string) || typeof(Object).IsAssignableFrom(pType)) return true;
			if (typeof(Delegate).IsAssignableFrom(pType)) return false;
			// Arrays or lists whose elements are themselves arrays or lists pass this recursion,
			// though Unity does not serialize such nested collections.
			if (pType.IsArray) return pType.GetArrayRank() == 1 && IsSerializable(pType.GetElementType());
			if (pType.IsGenericType) return pType.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(pType.GetGenericArguments()[0]);
			if (pType.Namespace == "UnityEngine") return true;
			if (pType.Namespace != null && pType.Namespace.StartsWith("System")) return false;
			return pType.IsDefined(typeof(SerializableAttribute), false) && !pType.IsAbstract && !pType.IsInterface;
		}

		private static bool IsPlainClass(Type pType)
		{
			return pType.IsClass && !pType.IsArray && pType != typeof(string) && !typeof(Object).IsAssignableFrom(pType) && !pType.IsGenericType
				&& pType.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
		}
		#endregion

		#region Defaults
		internal static void ApplyDefaults(object pTarget)
		{
			ApplyDefaults(pTarget, 0);
		}

		private static void ApplyDefaults(object pTarget, int pDepth)
		{
			foreach (FieldInfo field in Fields(pTarget.GetType()))
			{
				if (!IsSerialized(field)) continue;
				object value = field.GetValue(pTarget);
				Type type = field.FieldType;
				if (value != null)
				{
					if (IsPlainClass(type) && pDepth < MaxDepth) ApplyDefaults(value, pDepth + 1);
				}
				else if (type == typeof(string)) field.SetValue(pTarget, "");
				else if (type.IsArray) field.SetValue(pTarget, Array.CreateInstance(type.GetElementType(), 0));
				else if (type.IsGenericType) field.SetValue(pTarget, Activator.CreateInstance(type));
				else if (IsPlainClass(type) && pDepth < MaxDepth)
				{
					value = Activator.CreateInstance(type, true);
					ApplyDefaults(value, pDepth + 1);
					field.SetValue(pTarget, value);
				}
			}
		}
		#endregion

		#region Copies for Instantiate
		internal static void CopyFields(object pSource, object pTarget, Dictionary<Object, Object> pMap)
		{
			CopyFields(pSource, pTarget, pMap, 0);
		}

		private static void CopyFields(object pSource, object pTarget, Dictionary<Object, Object> pMap, int pDepth)
		{
			foreach (FieldInfo field in Fields(pSource.GetType()))
			{
				if (IsSerialized(field)) field.SetValue(pTarget, CopyValue(field.GetValue(pSource), pMap, pDepth));
			}
		}

		private static object CopyValue(object pValue, Dictionary<Object, Object> pMap, int pDepth)
		{
			if (pValue == null) return null;
			Object unityObject = pValue as Object;
			if ((object)unityObject != null)
			{
				Object mapped;
				return pMap.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
			}
			Type type = pValue.GetType();
			if (type.IsValueType || pValue is string) return pValue;
			Array array = pValue as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), pMap, pDepth), i);
				}
				return copy;
			}
			IList list = pValue as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, pMap, pDepth));
				}
				return copy;
			}
			if (pDepth >= MaxDepth) return null;
			// The copy keeps the value's runtime type, while Unity serializes by the field's
			// declared type, so a derived instance comes back as the base type there.
			object clone = IsPlainClass(type) ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(pValue, clone, pMap, pDepth + 1);
			return clone;
		}
		#endregion

		#region Asset JSON
		internal static void SetFields(object pTarget, JsonElement pFields)
		{
			foreach (JsonProperty property in pFields.EnumerateObject())
			{
				FieldInfo field = FindField(pTarget.GetType(), property.Name);
				if (field != null) field.SetValue(pTarget, Read(property.Value, field.FieldType));
			}
		}

		private static FieldInfo FindField(Type pType, string pName)
		{
			for (Type type = pType; type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(pName, Declared);
				if (field != null && !field.IsStatic) return field;
			}
			return null;
		}

		private static object Read(JsonElement pValue, Type pType)
		{
			if (pValue.ValueKind == JsonValueKind.Null) return pType.IsValueType ? Activator.CreateInstance(pType) : null;
			if (pType == typeof(string)) return pValue.ValueKind == JsonValueKind.String ? pValue.GetString() : pValue.GetRawText();
			if (pType == typeof(bool)) return pValue.GetBoolean();
			if (pType.IsEnum)
			{
				return pValue.ValueKind == JsonValueKind.String ? Enum.Parse(pType, pValue.GetString(), true) : Enum.ToObject(pType, pValue.GetInt64());
			}
			if (pType.IsPrimitive) return Convert.ChangeType(pValue.GetDouble(), pType, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(pType)) return Resources.Load(pValue.GetString(), pType);
			if (pType.IsArray)
			{
				Type elementType = pType.GetElementType();
				Array array = Array.CreateInstance(elementType, pValue.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in pValue.EnumerateArray())
				{
					array.SetValue(Read(item, elementType), i++);
				}
				return array;
			}
			if (pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(pType);
				foreach (JsonElement item in pValue.EnumerateArray())
				{
					list.Add(Read(item, pType.GetGenericArguments()[0]));
				}
				return list;
			}
			object value = Activator.CreateInstance(pType, true);
			SetFields(value, pValue);
			return value;
		}
		#endregion
	}
}
