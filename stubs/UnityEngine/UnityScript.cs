// Stand-in for the UnityScript/Boo runtime: the pieces the decompiled scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic Array: a list of object.</summary>
	public class Array : IList
	{
		private readonly List<object> items = new List<object>();

		public Array() { }

		/// <summary>As in UnityScript, holds that many null entries.</summary>
		public Array(int length) { for (int i = 0; i < length; i++) items.Add(null); }

		public Array(params object[] values) { if (values != null) items.AddRange(values); }

		public int length { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public void Add(object value) { items.Add(value); }

		/// <summary>Appends and returns the new length.</summary>
		public int Push(object value) { items.Add(value); return items.Count; }

		/// <summary>Removes and returns the first entry (throws when empty, as UnityScript does).</summary>
		public object Shift() { object first = items[0]; items.RemoveAt(0); return first; }

		public void RemoveAt(int index) { items.RemoveAt(index); }

		public void Clear() { items.Clear(); }

		/// <summary>A typed System.Array with the entries, e.g. ToBuiltin(typeof(string)) gives string[].</summary>
		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			System.Array.Copy(items.ToArray(), result, items.Count);
			return result;
		}

		public string join(string separator) { return string.Join(separator, items); }

		public override string ToString() { return join(","); }

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

		int IList.Add(object value) { items.Add(value); return items.Count - 1; }
		bool IList.Contains(object value) { return items.Contains(value); }
		int IList.IndexOf(object value) { return items.IndexOf(value); }
		void IList.Insert(int index, object value) { items.Insert(index, value); }
		void IList.Remove(object value) { items.Remove(value); }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		int ICollection.Count { get { return items.Count; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(System.Array array, int index) { ((ICollection)items).CopyTo(array, index); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }

		/// <summary>Truncates toward zero, as UnityScript's parseInt(float).</summary>
		public static int parseInt(float value) { return (int)value; }

		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
	}

	public static class Extensions
	{
		public static int get_length(this System.Array array) { return array.Length; }
	}
}

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// String concatenation; every call site has a string on at least one side.
		public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }
		public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, rhs); }
		public static string op_Addition(object lhs, string rhs) { return string.Concat(lhs, rhs); }

		/// <summary>Numeric-aware equality: 1 == 1.0f; a destroyed UnityEngine.Object equals null.</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs is UnityEngine.Object r && r == null;
			if (rhs == null) return lhs is UnityEngine.Object l && l == null;
			if (IsNumeric(lhs) && IsNumeric(rhs))
			{
				if (IsIntegral(lhs) && IsIntegral(rhs))
					return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			}
			return lhs.Equals(rhs);
		}

		/// <summary>UnityScript truthiness.</summary>
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool b) return b;
			if (value is UnityEngine.Object o) return o != null;
			if (value is string s) return s.Length != 0;
			if (IsNumeric(value)) return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
			return true;
		}

		/// <summary>Passes through assignable values; converts numbers (and IConvertibles) otherwise.</summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		public static float UnboxSingle(object value)
		{
			return value is float f ? f : Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}

		public static bool UnboxBoolean(object value)
		{
			return value is bool b ? b : Convert.ToBoolean(value, CultureInfo.InvariantCulture);
		}

		private static bool IsIntegral(object value)
		{
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Char:
					return true;
				default:
					return false;
			}
		}

		private static bool IsNumeric(object value)
		{
			TypeCode code = Type.GetTypeCode(value.GetType());
			return IsIntegral(value) || code == TypeCode.Single || code == TypeCode.Double || code == TypeCode.Decimal;
		}
	}
}
