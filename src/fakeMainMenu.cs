/*
 * Loads saved progress first, then reads each manager singleton so it exists, letting the managers
 * start with loaded flags such as NoAds.
 */
using UnityEngine;

public class fakeMainMenu : MonoBehaviour {


	void Start () {
        GlobalDatas.LoadData();
        InstantiateManagers();
    }

	void Update () {
	
	}

    private void InstantiateManagers() {					//CLASSE SINGLTON SE LANCENT EN INSTANCIANT
        ServerManager _ServerManager = ServerManager.Instance;
        InAppManager _InAppManager = InAppManager.instance;
        AdmobManager _AdmobManager = AdmobManager.instance;
    }
}
