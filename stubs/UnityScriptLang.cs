// Stand-in for UnityScript.Lang.dll, the UnityScript runtime that the game's decompiled scripts
// call; no registry serves it. Array, parseInt and the enumerator that writes values back.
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

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return obj is IList list ? new ListEnumerator(list) : ((IEnumerable)obj).GetEnumerator(); }

		/// <summary>Writes the value back at the enumerator's place.</summary>
		public static void Update(IEnumerator enumerator, object newValue)
		{
			if (enumerator is ListEnumerator e) e.list[e.index] = newValue;
		}

		class ListEnumerator : IEnumerator
		{
			internal readonly IList list;
			internal int index = -1;

			internal ListEnumerator(IList list) { this.list = list; }

			public object Current { get { return list[index]; } }
			public bool MoveNext() { return ++index < list.Count; }
			public void Reset() { index = -1; }
		}
	}
}
