using UnityEngine;
using System.Collections;

public class YoyoImageCache : MonoBehaviour {
public static WWW wwwUrl;
public static bool bUrlLoad;
public static string clickURL;
	
	/// <summary>
	/// Kept across scenes so the static fields stay valid. The flag stays false until the image
	/// arrives.
	/// </summary>
	void Awake () {
	    DontDestroyOnLoad(gameObject);
		bUrlLoad = false;
	}

	public IEnumerator Start(){
		WWW req = new WWW (GameData.requestURL);
		yield return req;
		// On a request error nothing is set and the banner stays hidden.
		if (req.error == null) {
			Hashtable reqData = MiniJSON.jsonDecode(req.text) as Hashtable;
			Hashtable result = reqData == null ? null : reqData["result"] as Hashtable;
			Hashtable promo = result == null ? null : result["ingame_promo"] as Hashtable;
			if (result != null && result["interstitial_freq "] != null){
				int.TryParse(result["interstitial_freq "].ToString().Trim(), out GameData.InterstitFreq);
			}
			// Without a promo the banner stays hidden.
			if (promo == null) yield break;
			wwwUrl = new WWW(promo["image_url"].ToString());
			yield return wwwUrl;
			// The flag turns true only after the image download has been awaited, and only if it worked.
			bUrlLoad = wwwUrl.error == null;
			clickURL = promo["click_url"].ToString();
			GameData.YoyoName = promo["campaign"].ToString();
		}
	}
}
