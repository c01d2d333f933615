/*
 * Runs a shop panel for three items on the UI camera: lives, eyes and lupes. Start parents the
 * panel to that camera, fills in its localized labels, hides every price panel and slides the
 * panel in from world x 14. Update handles taps only while the panel sits at world x 0. Tapping an
 * item's buy button swaps its info card for its price panel, and tapping one of that panel's three
 * buttons starts a store purchase. Each hit test measures from the press position, turned into a
 * world point by the UI camera, to a button's position against a 0.7 threshold, and the state
 * field and the StateOff timer keep one tap from being handled twice.
 */
using UnityEngine;

[System.Serializable]
public class shop_panel : MonoBehaviour {
	private Camera CameraUI;
	private loader GlobalObject;
	private bool loaded;
	/// <summary>
	/// Screen position of the latest press. Release handling tests hits against this point, not the
	/// point where the finger or mouse was released.
	/// </summary>
	private Vector3 savepos;
	private float panpos;
	private int curitem;
	/// <summary>
	/// Tap gate: 0 lets a release be handled; 1 is set after a handled tap and stays until StateOff
	/// resets it.
	/// </summary>
	private int state;
	private Transform panelpos;
	private GameObject sparent;
	private GameObject closebut;
	private AudioSource but_snd;

	public shop_panel() {
		curitem = 9;
	}

	public virtual void Start () {
		Debug.Log("shop...............................");
		CameraUI = GameObject.Find("CameraUI").camera;
		GlobalObject = (loader) GameObject.Find("loader").GetComponent(typeof(loader));
		closebut = GameObject.Find(this.gameObject.name + "/but_close");
		sparent = GameObject.Find("sparent");
		// Parenting to the UI camera makes the panel move with that camera; its local z is then
		// fixed at 1 under it.
		this.gameObject.transform.parent = CameraUI.transform;
		Vector3 localpos = this.gameObject.transform.localPosition;
		localpos.z = 1;
		this.gameObject.transform.localPosition = localpos;
		panelpos = this.gameObject.transform;
		// The price panels start at zero scale with time 0, so each item first shows its info
		// card. Update later tells the two views apart by testing localScale.x against 0.5.
		iTween.ScaleTo(GameObject.Find("shop_item_lives/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0, "islocal", true));
		iTween.ScaleTo(GameObject.Find("shop_item_eyes/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0, "islocal", true));
		iTween.ScaleTo(GameObject.Find("shop_item_lupes/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0, "islocal", true));
		but_snd = GameObject.Find("click_snd").GetComponent(typeof(AudioSource)) as AudioSource;
		// The panel is placed at world x 14, then after a 0.5 s delay slides over 0.5 s to local x
		// 0 with an overshooting ease. Update ignores input until world x is exactly 0.
		Vector3 worldpos = this.gameObject.transform.position;
		worldpos.x = 14;
		this.gameObject.transform.position = worldpos;
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", "easeOutBack"));
		GlobalObject.SetLives();
		TextMesh objtext;
		EasyFontTextMesh objtext_ef;
		// Each item gets three localized labels. Its name and description go to TextMesh
		// components, and its buy button text goes to an EasyFontTextMesh found by its type name.
		objtext = (TextMesh) GameObject.Find("shop_name").GetComponent(typeof(TextMesh));
		objtext.text = GlobalObject.Localization("MAIN_SHOP");
		objtext = (TextMesh) GameObject.Find("shop_item_lives/item_info/name_txt").GetComponent(typeof(TextMesh));
		objtext.text = GlobalObject.Localization("SHOP_LIVES");
		objtext = (TextMesh) GameObject.Find("shop_item_lives/item_info/info_txt").GetComponent(typeof(TextMesh));
		objtext.text = GlobalObject.Localization("SHOP_LIVESDESC");
		objtext_ef = (EasyFontTextMesh) GameObject.Find("shop_item_lives/item_info/buy/buy_txt").GetComponent("EasyFontTextMesh");
		objtext_ef.Text = GlobalObject.Localization("SHOP_BUTTON");
		objtext = (TextMesh) GameObject.Find("shop_item_eyes/item_info/name_txt").GetComponent(typeof(TextMesh));
		objtext.text = GlobalObject.Localization("SHOP_EYES");
		objtext = (TextMesh) GameObject.Find("shop_item_eyes/item_info/info_txt").GetComponent(typeof(TextMesh));
		objtext.text = GlobalObject.Localization("SHOP_EYESDESC");
		objtext_ef = (EasyFontTextMesh) GameObject.Find("shop_item_eyes/item_info/buy/buy_txt").GetComponent("EasyFontTextMesh");
		objtext_ef.Text = GlobalObject.Localization("SHOP_BUTTON");
		objtext = (TextMesh) GameObject.Find("shop_item_lupes/item_info/name_txt").GetComponent(typeof(TextMesh));
		objtext.text = GlobalObject.Localization("SHOP_LUPES");
		objtext = (TextMesh) GameObject.Find("shop_item_lupes/item_info/info_txt").GetComponent(typeof(TextMesh));
		objtext.text = GlobalObject.Localization("SHOP_LUPESDESC");
		objtext_ef = (EasyFontTextMesh) GameObject.Find("shop_item_lupes/item_info/buy/buy_txt").GetComponent("EasyFontTextMesh");
		objtext_ef.Text = GlobalObject.Localization("SHOP_BUTTON");
	}

	/// <summary>
	/// Runs 0.5 s after the latest press and reopens release handling.
	/// </summary>
	public virtual void StateOff () {
		state = 0;
	}

	public virtual void Update () {
		// Input and the close button are handled only when the panel's world x is exactly 0. While
		// the panel is sliding, this test fails and the else branch runs instead.
		if (panelpos.position.x == 0) {
			if (Input.GetMouseButtonDown(0)) {
				// A press records its point and restarts the 0.5 s StateOff timer. Example: a tap
				// is handled and sets state to 1. A second press at t=0.3 reschedules the reset to
				// t=0.8, so that press's release at t=0.4 is ignored.
				savepos = Input.mousePosition;
				CancelInvoke("StateOff");
				Invoke("StateOff", 0.5f);
			}
			if (Input.GetMouseButtonUp(0) && (state == 0)) {
				// This runs when the lives info card is showing (scale > 0.5) and the press was
				// within 0.7 of its buy button. It flips lives to its price panel and sets the
				// other two items back to their info cards. The three info checks are separate
				// ifs, not an else-if chain.
				if (((GameObject.Find("shop_item_lives/item_info").transform.localScale.x > 0.5f) && (GlobalObject.GetDistance(GameObject.Find("shop_item_lives/item_info/buy").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f))) {
					// The click sound plays only when the loader's sound_play flag is non-zero.
					if (GlobalObject.sound_play != 0) {
						but_snd.Play();
					}
					state = 1;
					// The info card shrinks with easeInSine while the price panel grows after a
					// 0.2 s delay, so the two animations overlap in the swap.
					iTween.ScaleTo(GameObject.Find("shop_item_lives/item_info"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
					iTween.ScaleTo(GameObject.Find("shop_item_lives/item_price"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
					iTween.ScaleTo(GameObject.Find("shop_item_eyes/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
					iTween.ScaleTo(GameObject.Find("shop_item_eyes/item_info"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
					iTween.ScaleTo(GameObject.Find("shop_item_lupes/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
					iTween.ScaleTo(GameObject.Find("shop_item_lupes/item_info"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
				}
				// Same swap for the eyes item: it shows its price panel, and lives and lupes go
				// back to their info cards.
				if (((GameObject.Find("shop_item_eyes/item_info").transform.localScale.x > 0.5f) && (GlobalObject.GetDistance(GameObject.Find("shop_item_eyes/item_info/buy").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f))) {
					if (GlobalObject.sound_play != 0) {
						but_snd.Play();
					}
					state = 1;
					iTween.ScaleTo(GameObject.Find("shop_item_eyes/item_info"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
					iTween.ScaleTo(GameObject.Find("shop_item_eyes/item_price"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
					iTween.ScaleTo(GameObject.Find("shop_item_lives/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
					iTween.ScaleTo(GameObject.Find("shop_item_lives/item_info"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
					iTween.ScaleTo(GameObject.Find("shop_item_lupes/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
					iTween.ScaleTo(GameObject.Find("shop_item_lupes/item_info"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
				}
				// Same swap for the lupes item.
				if (((GameObject.Find("shop_item_lupes/item_info").transform.localScale.x > 0.5f) && (GlobalObject.GetDistance(GameObject.Find("shop_item_lupes/item_info/buy").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f))) {
					if (GlobalObject.sound_play != 0) {
						but_snd.Play();
					}
					state = 1;
					iTween.ScaleTo(GameObject.Find("shop_item_lupes/item_info"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
					iTween.ScaleTo(GameObject.Find("shop_item_lupes/item_price"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
					iTween.ScaleTo(GameObject.Find("shop_item_lives/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
					iTween.ScaleTo(GameObject.Find("shop_item_lives/item_info"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
					iTween.ScaleTo(GameObject.Find("shop_item_eyes/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
					iTween.ScaleTo(GameObject.Find("shop_item_eyes/item_info"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
				}
				// The price panels form an else-if chain, so only the first panel with scale above
				// 0.5 is tested, in the order lives, eyes, lupes. Inside that panel, buy_1, buy_2
				// and buy_3 are tested in order, and the first one within 0.7 of the press wins.
				if ((GameObject.Find("shop_item_lives/item_price").transform.localScale.x > 0.5f)) {
					if ((GlobalObject.GetDistance(GameObject.Find("shop_item_lives/item_price/buy_1").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f)) {
						if (GlobalObject.sound_play != 0) {
							but_snd.Play();
						}
						state = 1;
						// Starts a store purchase of this item's first product. Setting state to 1
						// stops later releases from firing the purchase again until StateOff runs.
						GoogleIAB.Instance().Purchase("com.brivodor.hiddendead.energyx15", GoogleIAB.PurchaseType.PRODUCT);
					} else {
						if ((GlobalObject.GetDistance(GameObject.Find("shop_item_lives/item_price/buy_2").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f)) {
							if (GlobalObject.sound_play != 0) {
								but_snd.Play();
							}
							state = 1;
							// Second product of the lives item.
							GoogleIAB.Instance().Purchase("com.brivodor.hiddendead.energyx33", GoogleIAB.PurchaseType.PRODUCT);
						} else {
							if ((GlobalObject.GetDistance(GameObject.Find("shop_item_lives/item_price/buy_3").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f)) {
								if (GlobalObject.sound_play != 0) {
									but_snd.Play();
								}
								state = 1;
								// Third product of the lives item.
								GoogleIAB.Instance().Purchase("com.brivodor.hiddendead.energyx50", GoogleIAB.PurchaseType.PRODUCT);
							}
						}
					}
				} else {
					// Reached only when the lives price panel is not showing.
					if ((GameObject.Find("shop_item_eyes/item_price").transform.localScale.x > 0.5f)) {
						if ((GlobalObject.GetDistance(GameObject.Find("shop_item_eyes/item_price/buy_1").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f)) {
							if (GlobalObject.sound_play != 0) {
								but_snd.Play();
							}
							state = 1;
							// Buttons map to products in the same order as for lives.
							GoogleIAB.Instance().Purchase("com.brivodor.hiddendead.eyesx5", GoogleIAB.PurchaseType.PRODUCT);
						} else {
							if ((GlobalObject.GetDistance(GameObject.Find("shop_item_eyes/item_price/buy_2").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f)) {
								if (GlobalObject.sound_play != 0) {
									but_snd.Play();
								}
								state = 1;
								GoogleIAB.Instance().Purchase("com.brivodor.hiddendead.eyesx11", GoogleIAB.PurchaseType.PRODUCT);
							} else {
								if ((GlobalObject.GetDistance(GameObject.Find("shop_item_eyes/item_price/buy_3").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f)) {
									if (GlobalObject.sound_play != 0) {
										but_snd.Play();
									}
									state = 1;
									GoogleIAB.Instance().Purchase("com.brivodor.hiddendead.eyesx17", GoogleIAB.PurchaseType.PRODUCT);
								}
							}
						}
					} else {
						// Reached only when neither the lives nor the eyes price panel is showing.
						if ((GameObject.Find("shop_item_lupes/item_price").transform.localScale.x > 0.5f)) {
							if ((GlobalObject.GetDistance(GameObject.Find("shop_item_lupes/item_price/buy_1").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f)) {
								if (GlobalObject.sound_play != 0) {
									but_snd.Play();
								}
								state = 1;
								// Purchases for lupes follow the same button order.
								GoogleIAB.Instance().Purchase("com.brivodor.hiddendead.lupesx8", GoogleIAB.PurchaseType.PRODUCT);
							} else {
								if ((GlobalObject.GetDistance(GameObject.Find("shop_item_lupes/item_price/buy_2").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f)) {
									if (GlobalObject.sound_play != 0) {
										but_snd.Play();
									}
									state = 1;
									GoogleIAB.Instance().Purchase("com.brivodor.hiddendead.lupesx17", GoogleIAB.PurchaseType.PRODUCT);
								} else {
									if ((GlobalObject.GetDistance(GameObject.Find("shop_item_lupes/item_price/buy_3").transform.position, CameraUI.ScreenToWorldPoint(savepos)) < 0.7f)) {
										if (GlobalObject.sound_play != 0) {
											but_snd.Play();
										}
										state = 1;
										GoogleIAB.Instance().Purchase("com.brivodor.hiddendead.lupesx27", GoogleIAB.PurchaseType.PRODUCT);
									}
								}
							}
						}
					}
				}
			}
			// Once the panel is in place, the close button is shown. Its scale is first forced to
			// 1 because ScaleFrom animates from 0.1 back to the current scale, and a stale smaller
			// scale would end the pop-in there.
			if (!closebut.activeSelf) {
				closebut.SetActive(true);
				Vector3 butscale = closebut.transform.localScale;
				butscale.x = 1;
				closebut.transform.localScale = butscale;
				butscale = closebut.transform.localScale;
				butscale.y = 1;
				closebut.transform.localScale = butscale;
				iTween.ScaleFrom(closebut, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f, "islocal", true, "easetype", "easeOutBack"));
			}
		}
		else {
			// The panel has left x 0, so the close button is hidden and every item returns to its
			// info card. The activeSelf check makes this reset run once each time the panel moves
			// away, not every frame.
			if (closebut.activeSelf) {
				closebut.SetActive(false);
				iTween.ScaleTo(GameObject.Find("shop_item_lives/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
				iTween.ScaleTo(GameObject.Find("shop_item_lives/item_info"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
				iTween.ScaleTo(GameObject.Find("shop_item_eyes/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
				iTween.ScaleTo(GameObject.Find("shop_item_eyes/item_info"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
				iTween.ScaleTo(GameObject.Find("shop_item_lupes/item_price"), iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", "easeInSine"));
				iTween.ScaleTo(GameObject.Find("shop_item_lupes/item_info"), iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.2f, "islocal", true, "easetype", "easeOutBack"));
			}
		}
	}

	public virtual void Main() {
	}
}
