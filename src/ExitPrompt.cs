using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExitPrompt : MonoBehaviour {
	public GameObject Exit;
	public GameObject Close;
	public GameObject All;
	// Use this for initialization
	void Start () {
		StartCoroutine (Wait(4.0f));
	}
	
	public void Dian(){
	}
	
	IEnumerator Wait(float t){
		Debug.Log ("Wait time Start");
		yield return new WaitForSeconds (t);
		Exit.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
