/*
 * Writes "Start" to the Unity console once, when the component's Start runs.
 */
using UnityEngine;

public class IXDALORBannerController : MonoBehaviour {

	void Start(){
		Debug.Log ("Start");
	}
}
