/*
 * Checks and records a one-time in-app purchase that unlocks levels. ApiBilling reaches the
 * current Android activity through the UnityPlayer class, calls Java methods on it by name and
 * reads the results back from the activity's fields. StoreManager's Awake trusts the saved
 * PlayerPrefs flag first. It asks whether the levels SKU is owned only when that flag is false,
 * then saves the answer. OnPaymentDone sets the same flag when a payment for "levels" arrives.
 */
using UnityEngine;

public class ApiBilling {
	private	AndroidJavaClass unityPlayer;
	private AndroidJavaObject currActivity;
	private static string packageName = "com.example.bewareofthehorde";

	/// <summary>
	/// Returns true as soon as the Java call is made, without waiting for the purchase outcome; the
	/// two empty strings fill argument places of the Java method.
	/// </summary>
	public static bool PurchaseProduct (string sku,string consumable)
	{		
		AndroidJavaClass unityPlayer = null;
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currActivity = null;
		currActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		currActivity.Call ("PurchaseProduct", packageName ,sku,string.Empty,string.Empty,consumable);
		return true;
	}
	public static StoreManager.PlayStoreKitProduct GetDetailsProduct (string sku)
	{		
		AndroidJavaClass unityPlayer = null;
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currActivity = null;
		currActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		// The result is not a return value; it is read from the activity's invent field right
		// after the call.
		currActivity.Call ("queryInventory", new object[] {true,"null","null",packageName});
		AndroidJavaObject invent = currActivity.Get<AndroidJavaObject>("invent");

		Debug.Log ("Inventory: " + invent);

		AndroidJavaObject mySkuDetail = invent.Call<AndroidJavaObject> ("getSkuDetails", sku);

		Debug.Log ("Hice la llamada a getSkuDetails");

		
		StoreManager.PlayStoreKitProduct product = new StoreManager.PlayStoreKitProduct ();
		product.identifier = sku;
		// The fields are read by their Java member names from the SKU detail object.
		product.description = mySkuDetail.Get<string> ("mDescription");
		product.price =  mySkuDetail.Get<string>("mPrice");
		product.title = mySkuDetail.Get<string>("mTitle");
		
		return product;
		
	}
	
	public static bool CheckOwnedProduct (string sku)
	{
		AndroidJavaClass unityPlayer = null;
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currActivity = null;
		currActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		currActivity.Call ("ItemOwned",sku,packageName);

		string result = currActivity.Get<string>("itemOwned");
		Debug.Log("Recibo: " + result);

		// bool.Parse accepts only "true" or "false", ignoring case, and throws FormatException on
		// any other text.
		return bool.Parse(result);
	}
	
}
public class StoreManager : MonoBehaviour {
	public int levelLocked;
	public static bool levelsBought = false;
	public string levelsSkuInApp="levels";


	private void Awake() {
		// The flag is stored as text; the "false" default makes a first run ask the activity about
		// ownership.
		levelsBought = bool.Parse( PlayerPrefs.GetString("levelsBought", "false") );
		if( !levelsBought ) {
			levelsBought = ApiBilling.CheckOwnedProduct(levelsSkuInApp);
			PlayerPrefs.SetString("levelsBought", levelsBought.ToString() );
			Debug.Log ("Levels: " + levelsBought);
		}
	}
	
	public void OnPaymentDone(string sku) {
		string keyLevelsSKU = "levels";
		
		UnityEngine.Debug.Log("Payment done for:"+ sku);
		
		//unlock levels for next time
		if (keyLevelsSKU == sku) {
			levelsBought = true;
			PlayerPrefs.SetString("levelsBought", "true" );
			
		} 	
	}

	public class PlayStoreKitProduct
	{
		public string title;
		public string description;
		public string price;
		public string identifier;
		
		public override string ToString ()
		{
			return string.Format ("[PlayStoreKitProduct] {0} {1} {2} {3}",title,description,price,identifier );
		}
	}
}
