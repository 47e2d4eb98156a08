/*
 * An object thrown toward the C_Game4 mc_slon character: f_Pull starts the Pull coroutine from a
 * spawn point, and f_Click cancels it. On arrival, the item type decides between a catch and a
 * fall. A caught ball advances C_Game4's m_NextBall counter, while any other type resets it to 1
 * and calls C_Game4's f_fall.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class C_ItemJungler : MonoBehaviour {
    public C_Enums.me_itemJungler m_typeItem;

    public bool m_isPull;
    public GameObject m_ball;
    public GameObject m_ballFall;
    // Use this for initialization
    void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void f_StopPull() {
        StopCoroutine("Pull");
    }

    public void f_Pull(Transform _point) {
        transform.position = _point.position;
        // The object is activated before StartCoroutine because a coroutine cannot start on an
        // inactive GameObject. Any earlier Pull is stopped first so only one runs.
        gameObject.SetActive(true);
        StopCoroutine("Pull");
        StartCoroutine("Pull", _point);
    }

    public void f_Click() {
        m_isPull = false;
        StopCoroutine("Pull");
        gameObject.SetActive(false);
        C_Sound.instance.f_PlayAction2(11);
    }

    public void f_Init() {
        if (m_ball != null) {
            m_ball.SetActive(false);
        }

        gameObject.SetActive(false);
        m_isPull = false;
    }

    public void f_End() {
        if (m_ball != null) {
            m_ball.SetActive(false);
        }

        gameObject.SetActive(false);
        m_isPull = false;
    }

    IEnumerator Pull(Transform _point) {
        Vector3 _end = C_Game4.instance.mc_slon.transform.position;
        // The target is 4 units above mc_slon; the object moves at 3.7 units per second and stops
        // once within 0.5 units.
        _end = new Vector3(_end.x, _end.y + 4, _end.z);

        m_isPull = true;

        while(Vector3.Distance(_end, transform.position) > 0.5f) {
            transform.position = Vector3.MoveTowards(transform.position, _end, Time.deltaTime * 3.7f);
            yield return null;
        }

        gameObject.SetActive(false);

        if (m_typeItem == C_Enums.me_itemJungler.Ball) {
            m_ball.SetActive(true);
            C_Game4.instance.mc_slon.m_anim.SetBool("catch", true);
            Invoke("f_stopAnim", 0.5f);
            C_Sound.instance.f_PlayAction2(12);
            C_Game4.instance.f_End();

            // The counter cycles 1, 2, 3, 1; any other value is left unchanged.
            if (C_Game4.instance.m_NextBall == 1) {
                C_Game4.instance.m_NextBall = 2;
            }
            else if (C_Game4.instance.m_NextBall == 2) {
                C_Game4.instance.m_NextBall = 3;
            }
            else if (C_Game4.instance.m_NextBall == 3) {
                C_Game4.instance.m_NextBall = 1;
            }
        }
        else {
            // Only this branch clears m_isPull; after a catch it stays true until f_Click, f_Init
            // or f_End.
            m_isPull = false;
            C_Game4.instance.m_NextBall = 1;
            C_Game4.instance.f_fall();
            C_Game4.instance.mc_slon.m_anim.SetBool("lose", true);
            Invoke("f_stopAnim", 0.5f);
            C_Sound.instance.f_PlayAction2(13);
            C_Sound.instance.f_PlayAction(13);
        }
    }

    void f_stopAnim() {
        C_Game4.instance.mc_slon.m_anim.SetBool("catch", false);
        C_Game4.instance.mc_slon.m_anim.SetBool("lose", false);
    }
}
