using UnityEngine;

/// <summary>
/// Has no behaviour; both methods are empty.
/// </summary>
public class CombineColliders : MonoBehaviour
{
	public CombineColliders ()
	{
	}

	public void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
}
