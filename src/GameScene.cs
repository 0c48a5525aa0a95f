using UnityEngine;
using System.Collections;

public class GameScene : MonoBehaviour {

	// Use this for initialization
	void Start () {

		StartCoroutine (NextScene ());
	}

	IEnumerator NextScene() {
	
		yield return new WaitForSeconds (0.2f);

		// Adds one to the ad scene count, then opens build scene 1.
		RemoveAdPrefab.Instance.SceneCounter++;
		Application.LoadLevel (1);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
