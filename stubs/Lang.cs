// Stand-in for the runtimes that code compiled from UnityScript calls (UnityScript.Lang and
// Boo.Lang.Runtime), not those runtimes: only the members that src/ calls, done with reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Boo.Lang.Runtime;
using UnityEngine;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable array of any values.</summary>
	public class Array : IEnumerable
	{
		internal readonly List<object> items = new List<object>();

		public Array() { }

		public Array(IEnumerable values) { items.AddRange(values.Cast<object>()); }

		public static implicit operator Array(System.Array values) { return new Array(values); }

		public int length { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public void Push(object value) { items.Add(value); }

		public Array Concat(Array other)
		{
			Array joined = new Array(items);
			joined.items.AddRange(other.items);
			return joined;
		}

		public System.Array ToBuiltin(Type type)
		{
			System.Array built = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) built.SetValue(items[i], i);
			return built;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
	}

	public static class UnityRuntimeServices
	{
		public class ValueTypeChange
		{
			internal object target, value;
			internal string member;
		}

		/// <summary>A value type that was changed, to be written back into target's member.</summary>
		public class MemberValueTypeChange : ValueTypeChange
		{
			public MemberValueTypeChange(object target, string member, object value)
			{
				this.target = target;
				this.member = member;
				this.value = value;
			}
		}

		/// <summary>Writes each changed value type back into its owner, and stops at a reference type.</summary>
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes)
			{
				if (change.value == null || !change.value.GetType().IsValueType) return;
				RuntimeServices.SetProperty(change.target, change.member, change.value);
			}
		}

		/// <summary>
		/// Calls the method that fits the name and arguments. One that returns an IEnumerator on a
		/// MonoBehaviour runs as its coroutine, which the caller can yield on.
		/// </summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && Fits(m.GetParameters(), args));
			if (method == null) throw new MissingMethodException(target.GetType().Name, name);
			object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			return result is IEnumerator && target is MonoBehaviour ? ((MonoBehaviour)target).StartCoroutine((IEnumerator)result) : result;
		}

		private static bool Fits(ParameterInfo[] parameters, object[] args)
		{
			return parameters.Length == args.Length && parameters.All(p => args[p.Position] == null
				? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[p.Position]));
		}

		public static object GetProperty(object target, string name)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}

		public static IEnumerator GetEnumerator(object collection)
		{
			Array array = collection as Array;
			return array != null ? new ListEnumerator(array.items) : ((IEnumerable)collection).GetEnumerator();
		}

		/// <summary>Writes a changed value back into the Array being walked.</summary>
		public static void Update(IEnumerator enumerator, object newValue)
		{
			ListEnumerator walk = enumerator as ListEnumerator;
			if (walk != null) walk.list[walk.index] = newValue;
		}

		private class ListEnumerator : IEnumerator
		{
			internal readonly List<object> list;
			internal int index = -1;

			internal ListEnumerator(List<object> list) { this.list = list; }

			public object Current { get { return list[index]; } }

			public bool MoveNext() { return ++index < list.Count; }

			public void Reset() { index = -1; }
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, object right) { return left + right; }

		/// <summary>Joins strings, does arithmetic on numbers (whole numbers stay whole), else calls the type's own operator.</summary>
		public static object InvokeBinaryOperator(string operatorName, object left, object right)
		{
			if (operatorName == "op_Addition" && (left is string || right is string)) return string.Concat(left, right);
			if (left.GetType().IsPrimitive && right.GetType().IsPrimitive)
			{
				double a = Convert.ToDouble(left), b = Convert.ToDouble(right);
				// Only these four operators are known here; any other name throws
				// ArgumentException, whereas Boo's runtime also handles operators such as modulus
				// and comparisons on primitives.
				double r = operatorName switch
				{
					"op_Addition" => a + b,
					"op_Subtraction" => a - b,
					"op_Multiply" => a * b,
					"op_Division" => a / b,
					_ => throw new ArgumentException(operatorName)
				};
				// Only an int paired with an int stays whole here, cut back from the double result
				// (7 / 2 gives 3). Any other pair of primitives comes back as float, so a long or
				// double result is narrowed, where Boo's runtime keeps the wider type.
				return left is int && right is int ? (object)(int)r : (float)r;
			}
			Type[] types = { left.GetType(), right.GetType() };
			MethodInfo op = types[0].GetMethod(operatorName, types) ?? types[1].GetMethod(operatorName, types);
			return op.Invoke(null, new[] { left, right });
		}

		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }

		public static void SetProperty(object target, string name, object value)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			if (property != null)
			{
				property.SetValue(target, Coerce(value, property.PropertyType));
				return;
			}
			FieldInfo field = target.GetType().GetField(name);
			field.SetValue(target, Coerce(value, field.FieldType));
		}

		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}

		public static bool ToBool(object value) { return value is bool ? (bool)value : value != null; }
	}
}
