// Stand-in for the ads service: it only remembers whether the banner is hidden and ads are off.
// No ad is ever loaded or shown.
using UnityEngine;

public class ConsoliAds : MonoBehaviour {
	public static ConsoliAds Instance;

	public bool hideAds;
	public bool bannerHidden;

	void Awake () {
		Instance = this;
	}

	public void HideBanner () {
		bannerHidden = true;
	}
}
