/*
 * A draggable clothing sprite that records its original parent, positions, scale and sorting order
 * at Awake. This lets it be placed at a box point and later snapped back onto the character.
 * f_SetOnPers judges a drop by its distance to the original world position and either fits the
 * item or sends it back to its box.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class C_Item : MonoBehaviour {
    Vector3 m_startPos;
    Vector3 m_startLocalPos;
    Vector3 m_startScale;
    int m_startSortL;
    Vector3 m_boxPos;
    Transform m_startParent;

    public bool m_isSet;

    public C_Pers mc_pers;

    private void Awake() {
        m_startPos = transform.position;
        m_startLocalPos = transform.localPosition;
        m_startParent = transform.parent;
        m_startScale = transform.localScale;
        m_startSortL = transform.GetComponent<SpriteRenderer>().sortingOrder;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void f_OnStart() {
        transform.parent = m_startParent;
        transform.position = m_startPos;
        m_isSet = false;
    }

    public void f_Init(Transform _point) {
        // m_boxPos is the return target for BackItem and is taken from the point's position at
        // this call.
        m_boxPos = _point.position;
        transform.position = _point.position;
        m_isSet = false;
        transform.parent = _point;
        transform.localScale = m_startScale;
        transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
    }

    public void f_InitDress () {
        transform.position = m_startPos;
    }

    // возвращает правильный ли элемент одевает на слона. true - правильный
    public bool f_SetOnPers() {
        bool _isRight = false;

        // A drop counts as correct only within 0.6 world units of the Awake position: a drop 0.5
        // away snaps in, while one 0.7 away slides back to the box.
        if (Vector3.Distance(transform.position, m_startPos) < 0.6f) {
            transform.parent = m_startParent;
            transform.localPosition = m_startLocalPos;
            transform.localScale = m_startScale;
            transform.GetComponent<SpriteRenderer>().sortingOrder = m_startSortL;
            m_isSet = true;
            mc_pers.m_anim.SetBool("joy", true);
            _isRight = true;

            C_Sound.instance.f_PlayAction2(16);
        }
        else {
            mc_pers.m_anim.SetBool("wrong", true);
            StartCoroutine("BackItem");
            _isRight = false;
            C_Sound.instance.f_PlayAction2(17);
        }

        // Both outcomes clear their animator bool one second later through StopAnim.
        Invoke("StopAnim", 1f);

        return _isRight;
    }

    void StopAnim() {
        if(mc_pers.m_anim != null) {
            mc_pers.m_anim.SetBool("joy", false);
            mc_pers.m_anim.SetBool("wrong", false);
        }
    }

    IEnumerator BackItem() {

        // Moves at 4 units per second until within 0.05 units, then snaps exactly onto the box
        // point.
        while(Vector3.Distance(transform.position, m_boxPos) > 0.05) {
            transform.position = Vector3.MoveTowards(transform.position, m_boxPos, Time.deltaTime * 4f);
            yield return null;
        }
        transform.position = m_boxPos;
        transform.localScale = m_startScale;
        transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
        
    }
}
