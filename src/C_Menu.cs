/*
 * Switches between the main menu, the language panel and six game locations by toggling their root
 * objects. The current location is kept in the static m_typeLocation, which the game classes check
 * before acting. Start sets up ads according to a stored preference and calls f_Init. Update turns
 * taps into button types through C_Buttons, or into a language choice, and f_Click carries out
 * each button type. Game1 is entered from Play, and Game2 is entered from Game1. Game2 acts as a
 * hub whose buttons open Game3 to Game6. Back from a game returns to Game2, while Back from Game2
 * returns to the menu.
 */
using UnityEngine;
using System.Collections;

public class C_Menu : MonoBehaviour {
    /// <summary>
    /// Static so game classes read it through the type.
    /// </summary>
    public static C_Enums.me_typeLocation m_typeLocation;

    public static C_Menu instance { get; private set; }

    public GameObject mh_Game;
    public GameObject mh_Game1;
    public GameObject mh_Game2;
    public GameObject mh_Game3;
    public GameObject mh_Game4;
    public GameObject mh_Game5;
    public GameObject mh_Game6;
    public GameObject mh_menu;
    public GameObject mh_lang;

    Ray m_ray;
    RaycastHit m_rayCast;
    public Camera m_MainCamera;
    
    public bool m_ShowBanner;

    private void Awake() {
        instance = this;
    }
	
	// Use this for initialization
	void Start () {
        GoogleAnalytics.Instance.LogScreen("Start");
        // On first run the stored flag defaults to 1, so ads are initialized unless it has been
        // set to 0.
        if (!PlayerPrefs.HasKey("admob")) {
            PlayerPrefs.SetInt("admob", 1);
        }

        if (PlayerPrefs.GetInt("admob") != 0) {
            ManagerGoogle.f_BannerInit();
            ManagerGoogle.f_InterInit();
            
        }
        
        f_Init();
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetMouseButtonDown(0)) {
            if(m_typeLocation == C_Enums.me_typeLocation.Menu) {
                m_ray = m_MainCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(m_ray, out m_rayCast, 100)) {
                    if (m_rayCast.collider.CompareTag("buttons")) {
                        // C_Buttons.f_Click returns the button type, which f_Click then handles.
                        f_Click(m_rayCast.collider.GetComponent<C_Buttons>().f_Click());
                    }
                }
            }
            else if (m_typeLocation == C_Enums.me_typeLocation.Lang) {
                m_ray = m_MainCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(m_ray, out m_rayCast, 100)) {
                    if(m_rayCast.collider.CompareTag("lang")) {
                        m_rayCast.collider.GetComponent<C_Lang>().f_Click();
                        mh_lang.SetActive(false);
                        // Choosing a language hides the panel and returns to the menu without
                        // calling f_Init.
                        m_typeLocation = C_Enums.me_typeLocation.Menu;
                    }
                }
            }
        }
	}

    void f_Init() {
        mh_menu.SetActive(true);
        mh_Game.SetActive(false);
        mh_Game1.SetActive(false);
        mh_Game2.SetActive(false);
        mh_Game3.SetActive(false);
        mh_Game4.SetActive(false);
        mh_Game5.SetActive(false);
        mh_Game6.SetActive(false);
        mh_lang.SetActive(false);
        // At startup the language follows the device's system language.
        C_Sound.instance.f_ChangeLang(C_Sound.f_GetLang());
        m_typeLocation = C_Enums.me_typeLocation.Menu;
        C_Sound.instance.f_PlayAction3(27);
        C_Sound.instance.mh_audioAction3.loop = true;

        // m_ShowBanner becomes true 60 seconds after this call and is not reset in this class.
        StartCoroutine("f_ShowBanner");
    }

    IEnumerator f_ShowBanner() {
        yield return new WaitForSeconds(60);
        m_ShowBanner = true;
    }

    public void f_Click(C_Enums.me_ButtonType _buttonType) {
        // The click clip plays for every button type, provided sound is on.
        C_Sound.instance.f_PlayAction2(24);
        // Play and Game2 to Game6 form one else-if chain; the checks after it are separate ifs on
        // distinct types, so at most one branch runs per call.
        if(_buttonType == C_Enums.me_ButtonType.Play) {
            ManagerGoogle.M_BANNER_POSITION = Yozh.Admob.Banner.BannerPosition.PositionType.RightTop;

            ManagerGoogle.f_BannerPosition();

            C_Sound.instance.mh_audioAction3.loop = false;
            C_Sound.instance.mh_audioAction3.Stop();

            // An interstitial load is requested only on Play.
            ManagerGoogle.f_InterLoad();
            mh_menu.SetActive(false);
            mh_Game.SetActive(true);
            mh_Game1.SetActive(true);
            // m_typeLocation is set before each game's f_Init because C_Game5.f_Init and
            // C_Game6.f_Init return early unless it already names their location.
            m_typeLocation = C_Enums.me_typeLocation.Game1;
            C_Game1.instance.f_Init();

            GoogleAnalytics.Instance.LogScreen("Scene1");
        }
        else if (_buttonType == C_Enums.me_ButtonType.Game2) {
            ManagerGoogle.M_BANNER_POSITION = Yozh.Admob.Banner.BannerPosition.PositionType.LeftDown;

            ManagerGoogle.f_BannerPosition();

            mh_Game1.SetActive(false);
            mh_Game2.SetActive(true);
            m_typeLocation = C_Enums.me_typeLocation.Game2;
            C_Game2.instance.f_Init();

            GoogleAnalytics.Instance.LogScreen("Scene2");
        }

        else if (_buttonType == C_Enums.me_ButtonType.Game3) {
            ManagerGoogle.M_BANNER_POSITION = Yozh.Admob.Banner.BannerPosition.PositionType.RightTop;

            ManagerGoogle.f_BannerPosition();
            
            mh_Game2.SetActive(false);
            mh_Game3.SetActive(true);
            m_typeLocation = C_Enums.me_typeLocation.Game3;
            C_Game3.instance.f_Init();

            GoogleAnalytics.Instance.LogScreen("Scene3");
        }
        else if (_buttonType == C_Enums.me_ButtonType.Game4) {

            // Game4 and Game5 leave the banner position unchanged here; C_Game5.f_Init sets its
            // own.
            mh_Game2.SetActive(false);
            mh_Game4.SetActive(true);
            m_typeLocation = C_Enums.me_typeLocation.Game4;
            C_Game4.instance.f_Init();
            GoogleAnalytics.Instance.LogScreen("Scene4");
        }
        else if (_buttonType == C_Enums.me_ButtonType.Game5) {

            mh_Game2.SetActive(false);
            mh_Game5.SetActive(true);
            m_typeLocation = C_Enums.me_typeLocation.Game5;
            C_Game5.instance.f_Init();

            GoogleAnalytics.Instance.LogScreen("Scene5");
        }
        else if (_buttonType == C_Enums.me_ButtonType.Game6) {
            ManagerGoogle.M_BANNER_POSITION = Yozh.Admob.Banner.BannerPosition.PositionType.RightTop;

            ManagerGoogle.f_BannerPosition();

            mh_Game2.SetActive(false);
            mh_Game6.SetActive(true);
            m_typeLocation = C_Enums.me_typeLocation.Game6;
            C_Game6.instance.f_Init();

            GoogleAnalytics.Instance.LogScreen("Scene6");
        }
        if (_buttonType == C_Enums.me_ButtonType.SoundOn) {
            C_Sound.instance.f_ChangeSound();
        }
        if (_buttonType == C_Enums.me_ButtonType.Like) {
            // Like, MoreGame and Buy only open store pages through Application.OpenURL.
            Application.OpenURL("market://details?id=com.BelmeRix.BabySupermarket");
        }
        if (_buttonType == C_Enums.me_ButtonType.MoreGame) {
            Application.OpenURL("market://search?q=Hippo+Zalridor");
        }
        if (_buttonType == C_Enums.me_ButtonType.Buy) {
            Application.OpenURL("market://details?id=com.BelmeRix.BabySupermarketPRO");
        }
        if (_buttonType == C_Enums.me_ButtonType.Back) {
            ManagerGoogle.M_BANNER_POSITION = Yozh.Admob.Banner.BannerPosition.PositionType.LeftDown;

            ManagerGoogle.f_BannerPosition();
            // Back from Game2 goes to the menu and restarts the menu music; from any other
            // location, Game1 included, it shows Game2 and reinitializes it.
            if (m_typeLocation == C_Enums.me_typeLocation.Game2) {
                mh_menu.SetActive(true);
                mh_Game.SetActive(false);
                mh_Game1.SetActive(false);
                mh_Game2.SetActive(false);
                mh_Game3.SetActive(false);
                mh_Game4.SetActive(false);
                mh_Game5.SetActive(false);
                mh_Game6.SetActive(false);
                mh_lang.SetActive(false);
                m_typeLocation = C_Enums.me_typeLocation.Menu;

                C_Sound.instance.f_PlayAction3(27);
                C_Sound.instance.mh_audioAction3.loop = true;
            }
            else {
                mh_menu.SetActive(false);
                mh_Game.SetActive(true);
                mh_Game2.SetActive(true);
                mh_Game1.SetActive(false);
                mh_Game3.SetActive(false);
                mh_Game4.SetActive(false);
                mh_Game5.SetActive(false);
                mh_Game6.SetActive(false);
                mh_lang.SetActive(false);
                m_typeLocation = C_Enums.me_typeLocation.Game2;
                C_Game2.instance.f_Init();
            }
            
        }
        if (_buttonType == C_Enums.me_ButtonType.Lang) {
            mh_lang.SetActive(true);
            // Setting the Lang location makes Update route taps to language colliders instead of
            // menu buttons.
            m_typeLocation = C_Enums.me_typeLocation.Lang;
        }
        if(_buttonType == C_Enums.me_ButtonType.Exit) {
            GoogleAnalytics.Instance.LogScreen("Exit");
            Application.Quit();
        }
    }
}
