/*
 * Runs the strongman scene only while C_Menu.m_typeLocation is Game3. A tap on a collider tagged
 * item calls that item's C_ItemStrongMan.f_Lifting, and Escape stops sound and goes Back. f_Init
 * resets every item, then starts looping music with f_PlayAction3(5) and the entrance with
 * f_EntranceGame(3).
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Strongman scene: tapping an item makes the dog lift it. Taps wait while m_lifting is set.
/// </summary>
public class C_Game3 : MonoBehaviour {
    public static C_Game3 instance { get; private set; }
    Ray m_ray;
    RaycastHit m_raycast;

    public C_Pers mc_dog;
    public Camera m_MainCamera;
    public List<C_ItemStrongMan> ml_item = new List<C_ItemStrongMan>();

    // Set by C_ItemStrongMan for the 5 s of a lift.
    public bool m_lifting;

    private void Awake() {
        instance = this;
    }

    void Update () {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game3) return;

        if (Input.GetKeyDown(KeyCode.Escape)) {
            C_Sound.instance.f_StopSound();
            C_Menu.instance.f_Click(C_Enums.me_ButtonType.Back);
        }

        // A tap made during a lift is dropped, not queued, because the press counts only in its
        // own frame.
        if (Input.GetMouseButtonDown(0) && !m_lifting) {
            m_ray = m_MainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_raycast, 100)) {
                if (m_raycast.collider.CompareTag("item")) {
                    m_raycast.collider.GetComponent<C_ItemStrongMan>().f_Lifting();
                }
            }
        }
    }

    // applause
    public void f_Aplodis() {
        C_Sound.instance.f_PlayAction2(6);
    }

    public void f_Init() {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game3) return;

        for (int i = 0; i < ml_item.Count; i++) {
            ml_item[i].f_Init();
        }

        C_Sound.instance.f_PlayAction3(5);
        C_Sound.instance.mh_audioAction3.loop = true;
        C_Sound.instance.f_EntranceGame(3);
    }
}
