using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fetches remote ad settings and the promo button's link and picture. When the request fails, it
/// uses inspector defaults and bundled resources.
/// </summary>
public class ServerManager : MonoBehaviour {

    public static string twitterUrl = "https://twitter.com/dorrara";
    public static string facebookUrl = "https://www.facebook.com/DorraRa"; 
	
    private string ServerPath = "http://promo.example/adz/_call.php?game=";
    private string calneroPath = "http://promo.example/adz/_call.php?game=";
    private string aldarioPath = "http://crosspromo.example/crosspromo/_call.php?game=";

    public bool useAldarioPath = false;
    [HideInInspector]
    public GameObject BtPromo;                              //POINT SUR LE BOUTON CROSSPROMO
    public int GameID; 

    public static string AutoPromoMarketUrl;                //CROSSCLAQUA://packagename
    public static string AutoPromoPicture;                  //URL IMAGE DISTANTE
    public static string CurrentAdNetwork;                  //UNITÉ PUBLICITAIRE ADMOB,CHARTBOOST... GAMEKIT
    public static string ModeAgressif;                      //0 OU 1 ==> SI 1 ON TERMINE LES LEVELS PAR DES PUBS
    public static float Delayvar;                           //DELAY ENTRE LE DECLENCHEMENT DE LA PUB ET SON AFFICHAGE
    public static int Frequence = 3;				        //FREQUENCE D'AFFICHAGE (AUTRE QUE SUR MENU,PAUSE)
    public static bool hasNetwork = true;                   //SI CONNEXION RESEAU

    public static bool HomeAd;

    private static ServerManager m_Instance;                //SINGLETON PRINCIPAL

    public static string gameUrl = "http://get.example/game";
    public string defaultAdNetwork;
    public string defaultMarketUrl;

    public static string marketURl = "market://details?id=com.lorrelix.risky_road";
    [HideInInspector]
    public Texture defaultTexture;
    [HideInInspector]
    public Texture2D TextureToShow;

    public static WWW loadedtexture;

    public static ServerManager Instance {
        get {
            if (m_Instance == null) {
                m_Instance = FindObjectOfType(typeof(ServerManager)) as ServerManager;
                if (m_Instance == null) {
                    ServerManager prefab = Resources.Load("ServerManager", typeof(ServerManager)) as ServerManager;
                    m_Instance = Instantiate(prefab) as ServerManager;
                }
            }
            return m_Instance;
        }
    }


    public void Create() {
    }

    void Start() {																	//DES START
        DontDestroyOnLoad(gameObject);												//ON POSE LE GAME OBJECT QUI CONTIENT CE SCRIPT,NE VA PAS DETRUIRE EN CHANGEANT DE LEVEL
        Debug.Log("Server Manager started");
        // The endpoint is chosen before the first request. The flag is read through Instance,
        // which may be another ServerManager if one was found first.
        ServerPath = Instance.useAldarioPath ? aldarioPath : calneroPath;						//SI ALDARIO PATH ALORS ON EST SUR NOTRE SERVEUR SINON CALNERO
        UpdateInfo();																//GET DES DATA
    }

    public void UpdateInfo() {
        StartCoroutine("GetDistantConfig");											//GET DE TOUS LES PARAMS DU SERVEUR ET CROSSPROMO
    }


    public void UpdateBtGoogleLink() {
        Button buttonScript = null;
        Image ImageComponent = null;

        // The tag lookup returns only an active object. If none is found, the button is left
        // unchanged.
        if (BtPromo == null) {
            BtPromo = GameObject.FindGameObjectWithTag("PromoBt");					//LORSQUE PAS DE RESEAU SUR LE MAIN MENU ON CHERCHE LE BT DU DIALOG PROMO
        }
        if (BtPromo != null) {
            buttonScript = BtPromo.GetComponent<Button>();
            ImageComponent = BtPromo.GetComponent<Image>();
        }
        if (buttonScript != null) {
            buttonScript.onClick.RemoveAllListeners();

            buttonScript.onClick.AddListener(() => { 
                Application.OpenURL(gameUrl);											
            });
        }
        // Resources.Load is synchronous, so the image is set within this call. The sprite covers
        // the whole texture with a centred pivot.
        Texture2D texture = Resources.Load("getitongoogleimage") as Texture2D;				//SYNCHRONE ==> ON LOAD DIRECK LES RESOURCES
        if (ImageComponent != null && texture != null) {
            ImageComponent.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }

    /// <summary>
    /// Listeners are cleared first so repeated calls do not stack several URL openers on one click.
    /// </summary>
    public void UpdateBtPromo() {														//ICI MAJ DU BT PROMO MAINMENU
        Button buttonScript = null;
        Image ImageComponent = null;
        if (BtPromo == null) {
            BtPromo = GameObject.FindGameObjectWithTag("PromoBt");
        }
        if (BtPromo != null) {
            buttonScript = BtPromo.GetComponent<Button>();
            ImageComponent = BtPromo.GetComponent<Image>();
        }
        if (buttonScript != null) {
            buttonScript.onClick.RemoveAllListeners();

            buttonScript.onClick.AddListener(() => { 
                Application.OpenURL(AutoPromoMarketUrl);									//ON SE SERT DE LA POUR RECUP LINK
            });
        }

        if (ImageComponent != null && TextureToShow != null) {
            ImageComponent.sprite = Sprite.Create(TextureToShow, new Rect(0, 0, TextureToShow.width, TextureToShow.height), new Vector2(0.5f, 0.5f));
        }

    }



    IEnumerator GetDistantConfig() {											//CORROUTINE DE RECUP DES INFOS SERVEURS 
        WWW www = new WWW(ServerPath + GameID);
        yield return www;
        string[] arr = null;
        // A GameID of 0 is handled like a network failure, so the defaults below apply.
        if (www.error == null && GameID != 0) {
            string ts = www.text;												//TEXT RETOUR DU SERVEUR, CHAMPS SEPARES PAR ###
            arr = ts.Split(new string[] { "###" }, System.StringSplitOptions.None); //SPLIT DU TEXT EN UN TABLEAU
        }
        // At least 8 "###"-separated fields are needed, otherwise the offline branch runs. Field 0
        // is never read.
        if (arr != null && arr.Length > 7) {                                 //LE RESEAU EST LA DONC ON MAJ LES INFOS
            hasNetwork = true;
            string debuglog = string.Empty;
            for (int i = 0; i < arr.Length; i++) {
                debuglog += i + " : " + arr[i] + " ,";
            }
            Debug.Log("{" + debuglog + "}");
            AutoPromoMarketUrl = arr[1];                                       //GMAE URL POUR LE LIEN
            AutoPromoPicture = arr[2];											//GAME PICTURE
            CurrentAdNetwork = arr[3];											//ADMOB CHARTBOOST OU GAMEKIT
            ModeAgressif = arr[4];                                              //PAS PLUS DE 2 PUB PAR LEVEL==>"0"; ==>"1"
            float parsedDelay;
            // A delay that does not parse falls back to 0.75 seconds.
            Delayvar = float.TryParse(arr[5], out parsedDelay) ? parsedDelay : 0.75f;     //DELAY ENTRE DECLECHEMENT ET SHOW
            int parsedFreq;
            // Zero or negative values become 10, because AdmobManager takes NbPlay modulo this
            // value.
            Frequence = (int.TryParse(arr[6], out parsedFreq) && parsedFreq > 0) ? parsedFreq : 10;	//FREQUENCE GENERALE D'AFFICHAGE PUB (EN DEHORS LEVEL COMPLETED)
            // Any value other than "0", including an empty field, enables HomeAd.
            if (arr[7] == "0") {												//INTERSTITIEL DU MAIN MENU VISIBLE
                HomeAd = false;
            } else {
                HomeAd = true;
            }

           // The promo button is only refreshed once the picture request finishes or fails.
           StartCoroutine("loadDistantPromoPic");									 //LOAD DE LA PIC DANS L'AUTRE SENS
        } else {                                                                         //PAS DE RESEAU
            Debug.Log("Pas de réseau");
            Debug.Log("WWW Error: " + www.error);
            hasNetwork = false;
            // HomeAd and AutoPromoPicture keep their previous values in this branch.
            AutoPromoMarketUrl = Instance.defaultMarketUrl;
            CurrentAdNetwork = Instance.defaultAdNetwork;                                 //ON MET PAR DEFAUT LES
            ModeAgressif = "0"; 
            Delayvar = 0.75f;
            Frequence = 10;
            TextureToShow = Resources.Load("DefaultPromoPicture") as Texture2D;

            UpdateBtPromo();
        }
    }

    IEnumerator loadDistantPromoPic(){
        loadedtexture = new WWW("http://" + AutoPromoPicture);
        Debug.Log("Loading assigné");
        yield return loadedtexture;
        if (loadedtexture.error == null) {
           TextureToShow = loadedtexture.texture;
            Debug.Log("texture Chargée");
        } else {
            TextureToShow = Resources.Load("DefaultPromoPicture") as Texture2D;
            Debug.Log("Erreur Chargement TEXTURE");
        }

        UpdateBtPromo();

    }

    /// <summary>
    /// Unity calls this after each scene load. A BtPromo from the previous scene compares equal to
    /// null once destroyed, so the "PromoBt" tag is searched again.
    /// </summary>
    public void OnLevelWasLoaded() {												//QUAD ON ARRIVE SUR UN NOUVEAU LEVEL
        UpdateBtPromo();															//ON METS A JOUR LE BOUTON SI C'EST LE BON LEVEL
        if (Application.loadedLevelName == "Shop") {                              //PAS UTILISITE

        }
    }
}
