/*
 * Loads the scene named in sceneName when GoScene is called.
 */
using UnityEngine;

public class GoToScene : MonoBehaviour {
	public string sceneName;
	
	public void GoScene() {
		Application.LoadLevel(sceneName);
	}
}
