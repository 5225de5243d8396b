using UnityEngine;

/// <summary>
/// Marks a teleport block; the teleport itself is handled in Bullet.
/// </summary>
public class BlockTeleport : MonoBehaviour
{

	/// <summary>
	/// Target the ball is moved to when it hits this block; Bullet reads it and places the ball
	/// three units along its old velocity.
	/// </summary>
	public Transform teleportToObject;	
	
	
	
	// for now it is useless 
	public void OnCollisionEnter(Collision collision)
	{

	}
	
	// Update is called once per frame
	public void Update ()
	{

	}
}
