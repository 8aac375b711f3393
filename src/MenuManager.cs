/*
 * Runs the main menu scene. Start builds a random level order, loads saved cash, tickets and
 * progress, grants a ticket when a day has passed since the last stored time, hides every entry in
 * Menus and animates the first one in. GotoMenu stores its target in NextMenuToDisplay and calls
 * the parameterless AnimateMenu 0.35 seconds later, which shows the menu with the matching name
 * and hides the others. Start must run first, because it sets _g, which the save code reads.
 */
using System;
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;

public class MenuManager : MonoBehaviour
{
	public enum AnimMode
	{
		Fade,
		Zoom,
		Translate
	}

	//Different Game Menus
	public GameObject[] Menus;

	public AnimMode CurrentAnimMode;
	private Garage _g;
	private GameObject NextMenuToDisplay;
	public GameObject MoneyShop;
	public float globaltweenTime;
	public GameObject QuitPanel;
	public Text CashLabel;
	private DateTime currentDate, oldDate;

	public string FacebookURL = "https://facebook.example/studio";
	public string TwitterURL = "https://twitter.example/studio";
	private string PlusUrl = String.Empty;

	private AsyncOperation async = null; // When loading a level...
	private bool isLoading = false;

	void Start()
	{
		var serverManager = ServerManager.Instance;
		var inAppManager = InAppManager.instance;
		var admobManager = AdmobManager.instance;

		GlobalsData.LevelList = UniqueRandomNum.GetRandomList (24);
		var mytext = "Liste Des Levels :";
		for (int i = 0; i < GlobalsData.LevelList.Count; i++) {
			mytext += GlobalsData.LevelList [i]+" , ";
		}
		print (mytext);
		// MaxLevel is taken from the list's actual count rather than from the literal 24.
		GlobalsData.MaxLevel = GlobalsData.LevelList.Count;
		PlusUrl = GlobalsData.RateUrl;
		Application.targetFrameRate = 60;
		// GameObject.Find returns null when no object has this name, and the GetComponent call
		// then throws.
		_g = GameObject.Find ("Garage").GetComponent<Garage> ();
		UpdateCashOnScreen ();
		DateCheck ();
		//Disable All Menus
		foreach (var go in Menus) {
			go.GetComponent<CanvasGroup>().alpha=0;
			go.GetComponent<CanvasGroup>().interactable=false;
			go.GetComponent<CanvasGroup>().blocksRaycasts=false;
		}
		// The first menu is shown and takes input, and AnimateMenu brings it in.
		Menus [0].gameObject.GetComponent<CanvasGroup> ().alpha = 1;
		Menus [0].gameObject.GetComponent<CanvasGroup> ().interactable = true;
		Menus [0].gameObject.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		AnimateMenu (Menus [0]);
		GoogleAnalytics.Client.SendPageHit("Home", "Home", "Home", string.Empty, string.Empty);
		AdmobManager.instance.CreateBanner();
	}

	private void DateCheck(){
		if (PlayerPrefs.HasKey ("sysString")) {
			//Check Get if more that 24 hours
			currentDate = UnbiasedTime.Instance.Now();
			// The time is stored as the string form of DateTime.ToBinary, so it is parsed back to
			// a long before it is rebuilt.
			var savedBinary = Convert.ToInt64 (PlayerPrefs.GetString ("sysString"));
			DateTime savedDate = DateTime.FromBinary (savedBinary);
			TimeSpan difference = currentDate - savedDate;
			print ("Difference: "+difference.Minutes);
			// The stamp is rewritten on every check. Two starts 20 hours apart after a 20-hour gap
			// therefore never reach 24 hours, so no ticket is granted.
			PlayerPrefs.SetString ("sysString", DateTime.Now.ToBinary ().ToString ());
			//If more than 24 Hours add mission point
			if (difference.TotalHours >= 24) {
				GlobalsData.Ticketleft++;
				_g.SaveCarsData ();
			}
		} else {
			PlayerPrefs.SetString ("sysString", DateTime.Now.ToBinary ().ToString ());
		}
	}

	public void UpdateCashLabel(){
		CashLabel.text = GlobalsData.PlayerCash+ " $";
	}

	public void UpdateCashOnScreen ()
	{
		// One Vector3 per save slot packs cash in x, tickets in y and the won level in z. The
		// floats are floored back to ints, so 1500f becomes 1500.
		if (ES2.Exists ("PC_" + _g.SaveSlot)) {
			Vector3 savedData = ES2.Load<Vector3> ("PC_" + _g.SaveSlot);
			GlobalsData.PlayerCash = Mathf.FloorToInt (savedData.x);
			GlobalsData.Ticketleft = Mathf.FloorToInt (savedData.y);
			GlobalsData.CurrentWinnedLevel = Mathf.FloorToInt(savedData.z);
		} else {
			// On first run the current cash and tickets are saved with a won level of 0.
			Vector3 data = new Vector3 (GlobalsData.PlayerCash, GlobalsData.Ticketleft, 0f);
			ES2.Save (data, "PC_" + _g.SaveSlot);
		}
		CashLabel.text = GlobalsData.PlayerCash+ " $";
	}

	public void ButtonPressed(){
	}

	public void GotoMenu(GameObject MenuScreen){
		NextMenuToDisplay = MenuScreen;
		// Invoke calls the parameterless overload by name. Calls made within 0.35 seconds each
		// fire, and every one of them reads the latest NextMenuToDisplay.
		Invoke("AnimateMenu",0.35f);
	}

	public void ShowPopUp(GameObject go){
		AnimatePopUp (go);
	}

	private void AnimatePopUp(GameObject Go){
		CanvasGroup Cg = Go.GetComponent<CanvasGroup> ();
		// Alpha is reset to 0 so the fade always starts from invisible, even if the pop-up was
		// already showing.
		Cg.alpha=0;
		Cg.interactable = true;
		Cg.blocksRaycasts = true;
		Cg.DOFade(1,globaltweenTime);
	}

	public void ClosePopWindows(GameObject go){
		StartCoroutine("ClosePopUp",go);
	}

	IEnumerator ClosePopUp(GameObject Go){
		yield return new WaitForSeconds(0.25f);
		CanvasGroup Cg;
		Cg = Go.GetComponent<CanvasGroup> ();
		Cg.alpha=1;
		// Input is cut at once after the 0.25-second wait, before the fade-out begins.
		Cg.interactable=false;
		Cg.blocksRaycasts=false;
		Cg.DOFade(0,globaltweenTime);
	}

	private void AnimateMenu(){
		foreach (var go in Menus) {
			// Menus are matched by name, so every entry that shares the target's name is shown.
			if (NextMenuToDisplay.gameObject.name == go.gameObject.name) {
				go.GetComponent<CanvasGroup>().alpha = 1;
				go.GetComponent<CanvasGroup>().interactable=true;
				go.GetComponent<CanvasGroup>().blocksRaycasts=true;
				AnimateMenu (go);
			} else {
				go.GetComponent<CanvasGroup>().alpha=0;
				go.GetComponent<CanvasGroup>().interactable=false;
				go.GetComponent<CanvasGroup>().blocksRaycasts=false;
			}
		}
	}

	public void HideSpecificPanel(GameObject Panel){
		Panel.gameObject.SetActive (false);
	}

	public void ShowQuitPanel(){
		QuitPanel.gameObject.SetActive (true);
	}

	public void LoadScene(string scene){
			StartCoroutine ("LoadALevel", scene);
	}

	private IEnumerator LoadALevel(string map){
		// The operation is kept in async, and yielding on it holds the coroutine until the scene
		// has loaded.
		async=Application.LoadLevelAsync (map);
		yield return async;
	}

	private void AnimateMenu(GameObject Go){
		switch (CurrentAnimMode) {
		case AnimMode.Fade:
				CanvasGroup Cg;
				Cg = Go.GetComponent<CanvasGroup> ();
				Cg.alpha=0;
				Cg.DOFade(1,globaltweenTime);
				break;
		case AnimMode.Zoom:
                // DOComplete finishes any running tween first, so the scale read next is the final
                // size and not a shrunken value from mid-zoom.
                Go.transform.DOComplete();
                Vector3 to = Go.transform.localScale;
				Go.transform.localScale = new Vector3 (0f, 0f, 0f);
                Go.transform.DOScale(to, globaltweenTime).SetDelay(0.15f).SetEase(Ease.OutSine);
		
			break;
		case AnimMode.Translate:
						break;
				}
	}

	public void QuitApp(){
		Application.Quit ();
	}

	public void OpenExternalUrl(string st){
		Application.OpenURL (st);
	}

	#region Update2
	public void Update(){
		if (Input.GetKeyDown (KeyCode.A)) {
			// Pressing A opens the object named GarageCanvas through the same delayed menu switch.
			GotoMenu (GameObject.Find ("GarageCanvas"));
		}
	}
	#endregion
}
