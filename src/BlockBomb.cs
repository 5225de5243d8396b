using UnityEngine;

public class BlockBomb : MonoBehaviour
{
     public GameObject explosionObject;
     
     public void Awake()
     {
           
     }
	
	public void OnCollisionEnter(Collision collision)
	{
	    if (collision.gameObject.tag == "bullet")
		destroyBlock();
#if UNITY_EDITOR
		else
		Debug.LogWarning("Block -- hitted else 1 ");
#endif
		  
	}
	
	public void Update ()
	{
	
	}
	
	public void destroyBlock()
	{
	   AudioClip sound = Resources.Load("Audio/Bullet/bombExplosion") as AudioClip;
	   AudioSource.PlayClipAtPoint(sound ,transform.position); 
	    
	    TapController tc = (TapController) GameObject.Find("CameraObject").GetComponent(typeof(TapController));
	    tc.StartCoroutine_Auto( tc.CameraShake());
	    
	    Instantiate(explosionObject,transform.position,Quaternion.identity);
	    Destroy(gameObject);
	}
}
