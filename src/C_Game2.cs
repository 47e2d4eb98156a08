/*
 * Handles the game-select scene only while C_Menu.m_typeLocation is Game2. Escape stops sound and
 * sends Back to C_Menu, and a tap whose raycast hits a collider tagged buttons passes that
 * C_Buttons' type to C_Menu.f_Click. f_Init does nothing outside Game2; inside it, it starts
 * looping music clip 3 and entrance 6.
 */
using UnityEngine;

/// <summary>
/// Game-select scene: its buttons open Game3 to Game6; Escape goes back to the menu.
/// </summary>
public class C_Game2 : MonoBehaviour {
    public static C_Game2 instance { get; private set; }
    Ray m_ray;
    RaycastHit m_raycast;

    public Camera m_MainCamera;

    private void Awake() {
        instance = this;
    }

    void Update () {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game2) return;

        if (Input.GetKeyDown(KeyCode.Escape)) {
            C_Sound.instance.f_StopSound();
            C_Menu.instance.f_Click(C_Enums.me_ButtonType.Back);
        }

        if (Input.GetMouseButtonDown(0)) {
            m_ray = m_MainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_raycast, 100)) {
                if (m_raycast.collider.CompareTag("buttons")) {
                    C_Menu.instance.f_Click(m_raycast.collider.GetComponent<C_Buttons>().f_Click());
                }
            }
        }
    }

    public void f_Init() {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game2) return;

        C_Sound.instance.f_PlayAction3(3);
        C_Sound.instance.mh_audioAction3.loop = true;
        C_Sound.instance.f_EntranceGame(6);
    }
}
