/*
 * Moves the object around its starting point each frame by a smooth random offset from
 * SmoothRandom, scaled per axis by range.
 */
using UnityEngine;

[System.Serializable]
public class SmoothRandomPosition : MonoBehaviour
{
	public float speed;
	public Vector3 range;

	private Perlin noise;
	private Vector3 position;
	public SmoothRandomPosition ()
	{	
		speed = 1.0f;	
		range = new Vector3(1,1,1);
		noise = new Perlin ();
	}

	public virtual void Start ()
	{
		position = transform.position;
	}

	public virtual void Update ()
	{
		transform.position = position + Vector3.Scale (SmoothRandom.GetVector3 (speed), range);
	}



	
	
}
