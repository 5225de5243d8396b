// Stand-in for Boo.Lang.dll, the Boo runtime that the game's decompiled UnityScript calls; no
// registry serves it. Hash and the RuntimeServices members that the scripts call.
using System;
using System.Collections;

namespace Boo.Lang
{
	[Serializable]
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }

		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }

		public static object Coerce(object value, Type toType) { return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType); }
	}
}
