/*
 * Turns every direct child of this object off or on together; the object itself stays active.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour 
{
	public void disableScene()
	{
		foreach (Transform child in transform) {
			child.gameObject.SetActive (false);
		}
	}

	public void enableScene()
	{
		foreach (Transform child in transform) {
			child.gameObject.SetActive (true);
		}
	}
}
