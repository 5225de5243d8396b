using UnityEngine;

/// <summary>
/// The build's switches: this is the free build, with in-app purchases.
/// </summary>
public class GlobalSettingObject : MonoBehaviour {
		public bool isPaid = false;
		public bool isEnableInApp = true;
		
		// Returns the one in the scene, making it (kept across loads) when there is none.
		public static GlobalSettingObject GetGlobalSettingObject () {
				GameObject settingObject = GameObject.Find("GlobalSettingObject");
				if (!settingObject) {
						settingObject = new GameObject("GlobalSettingObject");
						settingObject.AddComponent(typeof(GlobalSettingObject));
						DontDestroyOnLoad(settingObject);
				}
				return (GlobalSettingObject)settingObject.GetComponent(typeof(GlobalSettingObject));
		}
}
