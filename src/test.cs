using UnityEngine;
using System.Collections;

[System.Serializable]
public class test : MonoBehaviour {
	// Use this for initialization
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		
        SuperSprite superSprite = (SuperSprite)GetComponent(typeof(SuperSprite));
        // Starts "move" and pauses it at once, freezing the sprite.
        superSprite.DoAnim("move");
        superSprite.PauseAnim();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
}
