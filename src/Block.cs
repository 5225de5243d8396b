using UnityEngine;

public class Block : MonoBehaviour
{
       public GameObject explosionObject;
	
	public void OnCollisionEnter(Collision collision)
	{
	    if (collision.gameObject.tag == "bullet")
		destroyBlock();
#if UNITY_EDITOR
		else
		Debug.LogWarning("Block -- hitted else 1 ");
#endif
		  
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
	
	public void destroyBlock()
	{
	    Instantiate(explosionObject,transform.position,Quaternion.identity);
	    Destroy(gameObject);
	}
}
