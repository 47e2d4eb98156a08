using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dress the elephant: each item starts in its box slot and is dragged onto the elephant; a wrong
/// drop sends it back. The Game2 button leads to the game-select scene.
/// </summary>
public class C_Game1 : MonoBehaviour {
    public static C_Game1 instance { get; private set; }
    Ray m_ray;
    RaycastHit m_raycast;

    public Camera m_MainCamera;
    // ml_point[i] is the box slot of ml_item[i].
    public List<C_Item> ml_item = new List<C_Item>();
    public List<Transform> ml_point = new List<Transform>();

    C_Item m_item;

    private void Awake() {
        instance = this;
    }

    void Update () {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game1) return;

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
                // An item already on the elephant stays there.
                else if (m_raycast.collider.CompareTag("item") && !m_raycast.collider.GetComponent<C_Item>().m_isSet) {
                    m_item = m_raycast.collider.GetComponent<C_Item>();
                }
            }
        }

        if (m_item != null) {
            Vector3 _pos = m_MainCamera.ScreenToWorldPoint(Input.mousePosition);
            m_item.transform.position = new Vector3(_pos.x, _pos.y, 0);
        }

        if (Input.GetMouseButtonUp(0)) {
            if (m_item != null) {
                m_item.f_SetOnPers();
            }
            m_item = null;
        }
    }

    public void f_Init() {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game1) return;

        for (int i = 0; i < ml_item.Count; i++) {
            ml_item[i].f_Init(ml_point[i]);
        }

        C_Sound.instance.f_PlayAction3(2);
        C_Sound.instance.mh_audioAction3.loop = true;
        C_Sound.instance.f_EntranceGame(5);
    }
}
