/*
 * Runs the clown location. During a 5 second intro, the mc_pedro character plays its appearance
 * animation. After that, taps on item colliders start a C_ItemClown lift, and Escape returns to
 * the menu flow. C_ItemClown writes m_animPlay, which blocks new taps until the running lift has
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class C_Game6 : MonoBehaviour {
    public static C_Game6 instance { get; private set; }
    Ray m_ray;
    RaycastHit m_raycast;

    public C_Pers mc_pedro;
    public Camera m_MainCamera;
    public List<C_ItemClown> ml_itemClown = new List<C_ItemClown>();

    bool m_isStart;

    C_ItemClown m_itemClown;

    public bool m_animPlay;

    private void Awake() {
        instance = this;
    }
	
	// Update is called once per frame
	void Update () {

        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game6) return;
        // m_isStart stays false from f_Init until f_Start runs 5 seconds later, so input during
        // the intro is ignored.
        if (!m_isStart) return;

        if(Input.GetKeyDown(KeyCode.Escape)) {
            if(m_itemClown != null) {
                // Hides the lift object of the most recently tapped item in case its lift is still
                // showing when leaving.
                m_itemClown.m_liftObj.gameObject.SetActive(false);
            }
            C_Sound.instance.f_StopSound();
            C_Menu.instance.f_Click(C_Enums.me_ButtonType.Back);
        }

        if(Input.GetMouseButtonDown(0)) {
            if(!m_animPlay) {
                m_ray = m_MainCamera.ScreenPointToRay(Input.mousePosition);
                if(Physics.Raycast(m_ray, out m_raycast, 100)) {
                    if(m_raycast.collider.CompareTag("item")) {
                        m_itemClown = m_raycast.collider.GetComponent<C_ItemClown>();
                        m_itemClown.f_Lifting();
                    }
                }
            }
        }
	}

    public void f_Init() {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game6) return;

        m_isStart = false;
        for (int i = 0; i < ml_itemClown.Count; i++) {
            ml_itemClown[i].f_Init();
        }
        // StopApp resets the appearance bool after 0.5 s.
        mc_pedro.m_anim.SetBool("appearance", true);

        Invoke("StopApp", 0.5f);
        Invoke("f_Start", 5);

        C_Sound.instance.f_PlayAction2(0);
        C_Sound.instance.f_PlayAction3(4);
        C_Sound.instance.f_EntranceGame(8);
    }

    void StopApp() { 
        mc_pedro.m_anim.SetBool("appearance", false); 
    }

    void f_Start() {
        m_isStart = true;
    }
}
