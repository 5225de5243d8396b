using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class XMLNodeList : UnityScript.Lang.Array {
}

[System.Serializable]
public class XMLNode : Boo.Lang.Hash {
	// Returns a list of node objects at the given path
	public XMLNodeList GetNodeList(String path) {
		return GetObject(path) as XMLNodeList;
	}
	
	// Returns a node object at the given path
	public XMLNode GetNode(String path) {
		return GetObject(path) as XMLNode;
	}
	
	// Returns a string value at the given path
	public String GetValue(String path) {
		return GetObject(path) as String;
	}
	
	private object GetObject(String path) {
		// Paths are split on '>' characters. A segment that follows a list is parsed as an index
		// into that list.
		string[] pathElems = path.Split(">"[0]);
		XMLNode curNode = this;
		XMLNodeList curNodeList = null;
		bool gettingNodeFromNodeList = false;
		object val = null;
		
		for(int i=0; i<pathElems.Length; ++i) {
			if(gettingNodeFromNodeList) {
				object cur = curNodeList[UnityScript.Lang.UnityBuiltins.parseInt(pathElems[i])];
				// The cast throws if the indexed list element is not an XMLNode.
				curNode = (XMLNode)cur;
				val = cur;
				
				gettingNodeFromNodeList = false;
				continue;
			}
			val = curNode[pathElems[i]];
			// A list result is not returned at once, because the next segment may pick an element
			// from it. If the path ends there, the whole list is returned.
			if(val is UnityScript.Lang.Array) {
				curNodeList = (XMLNodeList)val;
				gettingNodeFromNodeList = true;
			} else {
				// We've gone as far as the path says to go but there's still more
				// elements in our Hashtable, this is a warning
				if(i != pathElems.Length-1) {
					String elems = String.Empty;
					for(int n = 0; n <= i; n++)
						elems += ">" + pathElems[n];
					Debug.Log("xml path search truncated. Wanted: "
						    + path + " got: " + elems);
				}
				// A value that is not a list stops the walk. Any later path segments are dropped,
				// and a warning is logged.
				return val;
			}
		}
		
		if(gettingNodeFromNodeList)
			return curNodeList;
		return curNode;
	}
}
