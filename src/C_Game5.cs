/*
 * Runs the dress-up location: a start scene where the player taps a character, then a dress scene
 * where clothing sprites are dragged with the pointer and a photo sequence can be started. Update
 * acts only while C_Menu's shared location is Game5. Each click is read through two cameras: the
 * first for character buttons, the second for clothing and the photo button. Two flags lock input:
 * f_Init sets m_animStart and the delayed f_sound clears it, and m_cameraMove is held for the
 * whole f_MakeFoto coroutine; Escape is ignored while either is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class C_Game5 : MonoBehaviour {
    public static C_Game5 instance { get; private set; }
    Ray m_ray;
    RaycastHit m_raycast;

    public Camera m_MainCamera;
    public Camera m_MainCamera2;

    public GameObject mh_StartScene;
    public GameObject mh_DressScene;
    public List<GameObject> ml_pers = new List<GameObject>();
    public List<C_Item> ml_item = new List<C_Item>();
    public Transform m_item;

    bool m_animStart;

    public GameObject mh_ramka;

    bool m_cameraMove;

    private void Awake() {
        instance = this;
    }
	
	// Update is called once per frame
	void Update () {

        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game5) return;

        if (Input.GetKeyDown(KeyCode.Escape) && !m_animStart && !m_cameraMove) {
            C_Sound.instance.f_PlayAction3(20);
            C_Sound.instance.mh_audioAction3.loop = false;
            C_Sound.instance.f_StopSound();

            // From the start scene, Escape hands control to C_Menu's Back, which shows the Game2
            // location; from the dress scene it resets this location to its start scene instead.
            if (mh_StartScene.activeSelf) {
                C_Menu.instance.f_Click(C_Enums.me_ButtonType.Back);
            }
            else {
                f_Init();
            }
        }

        // выбор персонажа
        if (Input.GetMouseButtonDown(0)) {
            m_ray = m_MainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_raycast, 100)) {
                if (m_raycast.collider.CompareTag("buttonPers")) {
                    // The tapped collider must carry a C_Pers; its m_dressPers object is switched
                    // on before the dress scene is shown.
                    GameObject _dress = m_raycast.collider.GetComponent<C_Pers>().m_dressPers;
                    _dress.SetActive(true);
                    C_Sound.instance.f_PlayAction2(18);
                    f_InitDress();
                }
            }
        }

        // выбор новой одежды
        if (Input.GetMouseButtonDown(0)) {
            m_ray = m_MainCamera2.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_raycast, 100)) {
                if (m_raycast.collider.CompareTag("item")) {
                    // Storing the transform starts a drag that lasts until the mouse button is
                    // released.
                    m_item = m_raycast.collider.transform;
                }
            }
        }

        // фото
        if (Input.GetMouseButtonDown(0)) {
            m_ray = m_MainCamera2.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_raycast, 100)) {
                // One photo at a time: a tap while the sequence runs is ignored.
                if (m_raycast.collider.CompareTag("foto") && !m_cameraMove) {
                    StartCoroutine("f_MakeFoto");
                }
            }
        }

        // перетаскиваем одежду
        if(m_item != null) {
            // The pointer is mapped through the second camera and z is forced to 0, so the dragged
            // item stays on the sprite plane.
            Vector3 _pos = m_MainCamera2.ScreenToWorldPoint(Input.mousePosition);
            m_item.position = new Vector3(_pos.x, _pos.y, 0);
        }

        if(Input.GetMouseButtonUp(0)) {
            if (m_item != null) {
                C_Sound.instance.f_PlayAction2(21);
            }
            // Cleared on every release, so the release sound plays only when an item was being
            // dragged.
            m_item = null;
        }
    }

    public void f_Init() {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game5) return;

        ManagerGoogle.M_BANNER_POSITION = Yozh.Admob.Banner.BannerPosition.PositionType.LeftDown;

        ManagerGoogle.f_BannerPosition();

        // Blocks Escape until f_sound runs 5 seconds later.
        m_animStart = true;
        mh_ramka.SetActive(false);

        for (int i = 0; i < ml_pers.Count; i++) {
            ml_pers[i].SetActive(false);
        }
        mh_StartScene.SetActive(true);
        mh_DressScene.SetActive(false);

        C_Sound.instance.f_EntranceGame(7);
        Invoke("f_sound", 5f);
        C_Sound.instance.f_PlayAction3(19);
        C_Sound.instance.mh_audioAction3.loop = true;
    }

    void f_sound() {
        C_Sound.instance.f_PlayAction(14);
        m_animStart = false;
    }

    void f_InitDress() {
        ManagerGoogle.M_BANNER_POSITION = Yozh.Admob.Banner.BannerPosition.PositionType.RightTop;

        ManagerGoogle.f_BannerPosition();

        mh_StartScene.SetActive(false);
        mh_DressScene.SetActive(true);

        for (int i = 0; i < ml_item.Count; i++) {
            ml_item[i].f_InitDress();
        }
    }

    /// <summary>
    /// The sequence lasts about 6.6 seconds: 0.1 s with the zoom bool set, a 1.5 s wait, then the
    /// shutter clip and the frame shown for 4 s. Items are then reset to their start positions, and
    /// after 1 s more m_cameraMove is cleared so another photo or Escape is accepted.
    /// </summary>
    IEnumerator f_MakeFoto() {
        m_cameraMove = true;
        Animator _animCamera = m_MainCamera2.GetComponent<Animator>();

        _animCamera.SetBool("zoom_foto", true);

        yield return new WaitForSeconds(0.1f);

        _animCamera.SetBool("zoom_foto", false);

        yield return new WaitForSeconds(1.5f);
        C_Sound.instance.f_PlayAction2(26);
        mh_ramka.SetActive(true);
        
        yield return new WaitForSeconds(4f);
        mh_ramka.SetActive(false);

        for (int i = 0; i < ml_item.Count; i++) {
            ml_item[i].f_InitDress();
        }

        yield return new WaitForSeconds(1f);

        m_cameraMove = false;
    }
}
