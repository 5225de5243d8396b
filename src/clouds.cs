/*
 * Schedules removal of this object once a bullet is fired after a period with none in flight; a
 * destroyTime of -1 means nothing is scheduled.
 */
using UnityEngine;

[System.Serializable]
public class clouds : MonoBehaviour {
	private bool isNeedToRemove;
	private float creationTime;
	private float destroyTime=-1;
	
	// Use this for initialization
	public virtual void Start(){
		creationTime = Time.time - Bullet.bulletFiredTime;
	}
	public virtual void Update(){
		if(!Bullet.isBulletFired())isNeedToRemove = true;
		if(Bullet.isBulletFired() && isNeedToRemove){
			destroyTime = Time.time+creationTime+0.2f;
		}
		if(destroyTime != -1 && destroyTime<Time.time) Destroy(gameObject);
	}
}
