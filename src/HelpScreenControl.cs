/*
 * Destroys its own GameObject when the left mouse button is released or the first touch ends.
 */
using UnityEngine;

public class HelpScreenControl : MonoBehaviour {
	
		public	int delayTime = 20;
    private float	destroyAfterTime;
	
    // Called before Update(), good place to init stuff.
    public void Start () {
        destroyAfterTime = Time.time + delayTime;
    }
    
    public void Update () {
       int touchCount = Input.touchCount;
			 // Counting a mouse release as a touch lets one branch handle both inputs, and
			 // GetTouch(0) is read only when there was no mouse release.
			 if (Input.GetMouseButtonUp(0))
			 	touchCount = 1;
			 
       if ( touchCount > 0 )
       {
					// If the user lifts his finger
					bool userMove = false;
					if ( !Input.GetMouseButtonUp(0))
							userMove = (Input.GetTouch(0).phase == TouchPhase.Ended);
					else
							userMove = true;
					
					if ( Input.GetMouseButtonUp(0) || userMove)
						 Destroy (gameObject);
       }
   
    }
    
    public void Main () {
        
    }
    
}
