/*
 * Persistent singleton that shows a full-screen loading image while scenes change, drives
 * interstitial ads and keeps the player's chosen skin across scenes. Level loads set loading and
 * run a coroutine that may show an ad and then loads the scene; OnLevelWasLoaded clears the flag.
 * The interstitial is static, so all instances share one ad object, loaded at the first Start.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class Utility : MonoBehaviour {
	private static Utility _instance;

	public Texture2D loadingTexture;
	public bool loading;
	public bool amazon;
	public static InterstitialAd interstitial;
	public static string interstitialID = "ca-app-pub-0000000000000000/0000000000";
	BannerView banner;
	bool loadingAd;
	float t, t2;
	public bool loadStore, showAdAfterNextLoad;
	public GameObject selectedObject;
	bool loadingShown;

	/// <summary>
	/// Falls back to a scene search and then to instantiating the "Music" prefab; DontDestroyOnLoad
	/// runs only when the getter itself resolves the instance.
	/// </summary>
	public static Utility instance {
		get {
			if (_instance == null) {
				_instance = UnityEngine.Object.FindObjectOfType<Utility>();
				if (_instance == null) {
					GameObject go = Instantiate(Resources.Load("Music", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					_instance = go.GetComponent<Utility>();
				}

				DontDestroyOnLoad(_instance.gameObject);
			}

			return _instance;
		}
	}

	void Awake() {
		_instance = this;
	}

	void Start() {
		if (interstitial == null) {
			LoadInterstitial();
			Debug.Log("First Load");
		}
		Debug.Log(gameObject.name+": HI bro");
	}

	void Update() {
	}

	public void LoadLevel(int i) {
		loading = true;
		StartCoroutine(LoadSelectedLevel(i));
	}

	public void LoadLevelInSelection(string i) {
		loading = true;
		StartCoroutine(LoadSelectedLevelSelection(i));
	}

	/// <summary>
	/// About 2.3 seconds in total: show any loaded ad after 0.3 s, request the next ad a second
	/// later, then load the scene a second after that.
	/// </summary>
	IEnumerator LoadSelectedLevel(int level) {
		yield return new WaitForSeconds(0.3f);
		Interstitial();
		yield return new WaitForSeconds(1f);
		LoadInterstitial();
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(level);
	}

	/// <summary>
	/// Loads by scene name after a one second delay and shows no ad.
	/// </summary>
	IEnumerator LoadSelectedLevelSelection(string level) {
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(level);
	}

	public void LoadLevelString(string s) {
		loading = true;
		StartCoroutine(LoadSelectedLevelString(s));
	}

	IEnumerator LoadSelectedLevelString(string level) {
		yield return new WaitForSeconds(0.3f);
		Interstitial();
		yield return new WaitForSeconds(1f);
		LoadInterstitial();
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(level);
	}

	public void CrossPromo() {
		Instantiate(Resources.Load("CrossPromo", typeof(GameObject)) as GameObject);
	}

	void OnLevelWasLoaded(int i) {
		Debug.Log("Level Loaded");
		loading = false;
		if (showAdAfterNextLoad) {
			showAdAfterNextLoad = false;
		}
	}

	void OnGUI() {
		if (loading) {
			GUI.depth = -1;
			GUI.enabled = false;
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), loadingTexture);
			GUI.depth = 0;
			loadingShown = true;
		}
		else {
			GUI.enabled = true;
		}
	}

	/// <summary>
	/// Only one copy is kept: the old one is destroyed, and the new one survives scene loads but
	/// starts inactive.
	/// </summary>
	public void SetSelection(GameObject g) {
		if (selectedObject != null) {
			Destroy(selectedObject);
		}

		GameObject go = Instantiate(g) as GameObject;
		DontDestroyOnLoad(go);
		go.SetActive(false);
		selectedObject = go;
	}

	public void LoadInterstitial() {
		// The ad object is created once and reused; each call just sends a fresh request.
		if (interstitial == null) {
			interstitial = new InterstitialAd(interstitialID);
		}

		AdRequest request = new AdRequest.Builder().Build();
		
		interstitial.LoadAd(request);
	}

	public void ShowInterstitial() {
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}
	
	public void DestroyInterstitial() {
		if (interstitial != null) {
			interstitial.Destroy();
			interstitial = null;
		}
	}

	public void Interstitial() {
			StartCoroutine(InterstitialIE());
	}

	IEnumerator InterstitialIE() {
		loadingAd = true;
		loading = true;
		t = Time.realtimeSinceStartup;
		ShowInterstitial();
		yield return null;
	}
}
