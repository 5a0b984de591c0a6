// Stand-in for the UnityScript/Boo runtime helpers (Boo.Lang, Boo.Lang.Runtime, UnityScript.Lang) that converted UnityScript code calls.
using System;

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
		/// otherwise the left operand's Equals decides.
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
	}
}

namespace UnityScript.Lang
{
	/// <summary>
	/// UnityScript's global functions.
	/// </summary>
	public static class UnityBuiltins
	{
		/// <summary>Throws on text that is not a whole number, like the engine's.</summary>
		public static int parseInt(string s)
		{
			return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
