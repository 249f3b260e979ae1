// Stand-in for the ad and web-view services, which are not rebuilt: the banner only shows or
// hides, and the hint's web view is shown while its object is.
using UnityEngine;

public class AdManager : Singleton<AdManager> {
	public void NendRectShow() {
		Harness.Print("banner shown");
	}
	public void NendRectHide() {
		Harness.Print("banner hidden");
	}
}

public class AdWebViewMenu : MonoBehaviour { }
