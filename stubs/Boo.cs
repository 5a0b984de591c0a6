// Stand-in for the UnityScript/Boo runtime helpers (Boo.Lang, Boo.Lang.Runtime, UnityScript.Lang) that converted UnityScript code calls.
using System;
using System.Collections;

namespace Boo.Lang
{
	/// <summary>
	/// Only here so that `using Boo.Lang;` binds: an assembly cannot hold an empty namespace.
	/// (No List/Hash here: they would clash with System.Collections.Generic in the importing files.)
	/// </summary>
	public static class Builtins
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// Boo's `==`: the same reference is equal; a null side is equal only to what equals null;
		/// otherwise the left operand's Equals decides (Type equality included).
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs))
				return true;
			if (lhs == null)
				return rhs.Equals(null);
			if (rhs == null)
				return lhs.Equals(null);
			return lhs.Equals(rhs);
		}

		/// <summary>
		/// Called only when value is not already of the target type. Nothing needs converting here,
		/// so the value comes back unchanged and the caller's cast fails as Boo's coercion would.
		/// </summary>
		public static object Coerce(object value, Type toType)
		{
			return value;
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static Type GetTypeOf(object o)
		{
			return o.GetType();
		}

		/// <summary>
		/// Walks a list (the game walks Lists only) by index, so that Update may write the current
		/// element back without invalidating the enumeration.
		/// </summary>
		public static IEnumerator GetEnumerator(object o)
		{
			return new ListEnumerator((IList)o);
		}

		/// <summary>
		/// UnityScript writes the loop variable back into the collection after each pass: it is
		/// stored at the current index (a list's indexer does not disturb the walk).
		/// </summary>
		public static void Update(IEnumerator e, object value)
		{
			((ListEnumerator)e).set(value);
		}

		private class ListEnumerator : IEnumerator
		{
			private readonly IList flist;
			private int findex = -1;

			public ListEnumerator(IList list)
			{
				flist = list;
			}

			public object Current
			{
				get { return flist[findex]; }
			}

			public bool MoveNext()
			{
				findex++;
				return findex < flist.Count;
			}

			public void Reset()
			{
				findex = -1;
			}

			public void set(object value)
			{
				flist[findex] = value;
			}
		}
	}
}

/// <summary>
/// UnityScript's global functions (UnityScript.Lang.UnityBuiltins in the engine).
/// </summary>
public static class UnityBuiltins
{
	/// <summary>Throws on text that is not a whole number, like the engine's.</summary>
	public static int parseInt(string s)
	{
		return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static int parseInt(int i)
	{
		return i;
	}
}
