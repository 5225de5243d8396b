// Stand-in for UnityScript.Lang.dll, the UnityScript runtime that the game's scripts call; no
// registry serves it. Array and parseInt.
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public void Push(object value) { Add(value); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
	}
}
