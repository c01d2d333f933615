// Stands in for the Google Play in-app billing plugin: every purchase answers unpaid and shows the purchase error.
using UnityEngine;

public class GoogleIAB
{
	public enum PurchaseType { PRODUCT }

	static readonly GoogleIAB instance = new GoogleIAB();

	public static GoogleIAB Instance() { return instance; }

	public void Purchase(string sku, PurchaseType type)
	{
		NativeDialogs.Instance.ShowMessageBox(PlayerPrefs.GetString("errorpurchase"), PlayerPrefs.GetString("errortxtpurchase"), new string[] { "OK" }, true, delegate(string button) { });
	}
}
