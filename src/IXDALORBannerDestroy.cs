/*
 * A component whose Start is empty, so attaching it does nothing of its own.
 */
using UnityEngine;

public class IXDALORBannerDestroy : MonoBehaviour {

	void Start () {
		
	}
	
}
