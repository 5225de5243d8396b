// Stand-in for Boo.Lang.dll, the Boo runtime that the game's scripts call; no registry serves it.
// Hash, which the XML nodes extend.
using System;
using System.Collections;

namespace Boo.Lang
{
	[Serializable]
	public class Hash : Hashtable { }
}
