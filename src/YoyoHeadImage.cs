/*
 * Shows the cached promo image in a RawImage, or hides yoyoObject if none loaded. A click logs an
 * event and opens the promo's link when the network check passes.
 */
using UnityEngine;

public class YoyoHeadImage : MonoBehaviour {
public GameObject yoyoObject;
private UnityEngine.UI.RawImage yoyoImage;

	void Start(){
		yoyoImage = gameObject.GetComponent<UnityEngine.UI.RawImage>();
		if (YoyoImageCache.bUrlLoad) {
			yoyoImage.texture = YoyoImageCache.wwwUrl.texture;
		} else {
			yoyoObject.SetActive(false);
		}
	}

	public void OpenURL(){
		FlurryHelper.logEvent("Promo Clicked", new string[]{"Creative Name", GameData.YoyoName});
		if (GameManager.NetworkAvailable(true)) {
			Application.OpenURL (YoyoImageCache.clickURL);
		}
	}
}
