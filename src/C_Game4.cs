using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Catching scene: items are thrown from m_point towards the elephant, the ball numbered
/// m_NextBall among them. A tap knocks a flying item away.
/// </summary>
public class C_Game4 : MonoBehaviour {
    public static C_Game4 instance { get; private set; }
    Ray m_ray;
    RaycastHit m_raycast;

    public C_Pers mc_slon;
    public Camera m_MainCamera;
    public Transform m_point;
    // ml_ball[0] is ball 1; ml_item holds the other items.
    public List<C_ItemJungler> ml_ball = new List<C_ItemJungler>();
    public List<C_ItemJungler> ml_item = new List<C_ItemJungler>();

    public int m_NextBall;

    private void Awake() {
        instance = this;
    }

    void Update () {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game4) return;

        if (Input.GetKeyDown(KeyCode.Escape)) {
            for (int i = 0; i < ml_ball.Count; i++) {
                ml_ball[i].f_StopPull();
            }
            for (int i = 0; i < ml_item.Count; i++) {
                ml_item[i].f_StopPull();
            }
            CancelInvoke();
            C_Sound.instance.f_StopSound();
            C_Menu.instance.f_Click(C_Enums.me_ButtonType.Back);
        }

        if (Input.GetMouseButtonDown(0)) {
            m_ray = m_MainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_raycast, 100)) {
                if (m_raycast.collider.CompareTag("item")) {
                    C_ItemJungler _item = m_raycast.collider.GetComponent<C_ItemJungler>();
                    if (_item.m_isPull) {
                        _item.f_Click();
                        Invoke("f_Throw", 1f);
                    }
                }
            }
        }
    }

    public void f_Init() {
        if (C_Menu.m_typeLocation != C_Enums.me_typeLocation.Game4) return;

        m_NextBall = 1;
        for (int i = 0; i < ml_ball.Count; i++) {
            ml_ball[i].f_Init();
        }
        for (int i = 0; i < ml_item.Count; i++) {
            ml_item[i].f_Init();
        }

        C_Sound.instance.f_PlayAction3(7);
        C_Sound.instance.mh_audioAction3.loop = true;
        C_Sound.instance.f_EntranceGame(2);
        // The first throw waits for the entrance speech.
        Invoke("f_Throw", 5f);
    }

    void f_Throw() {
        if (Random.Range(0, 2) == 0) {
            ml_ball[m_NextBall - 1].f_Pull(m_point);
        }
        else {
            ml_item[Random.Range(0, ml_item.Count)].f_Pull(m_point);
        }
    }

    // A ball was caught.
    public void f_End() {
        Invoke("f_Throw", 1f);
    }

    // Another item reached the elephant: it drops every caught ball.
    public void f_fall() {
        for (int i = 0; i < ml_ball.Count; i++) {
            ml_ball[i].f_End();
        }
        for (int i = 0; i < ml_item.Count; i++) {
            ml_item[i].f_End();
        }
        Invoke("f_Throw", 1f);
    }
}
