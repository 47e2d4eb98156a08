/*
 * Holds a character's Animator and dress object, and records the world position at Awake as
 * m_endPos.
 */
using UnityEngine;
using UnityEngine.UI;

public class C_Pers : MonoBehaviour {
    public Transform m_startPos;
    public Vector3 m_endPos;
    public Animator m_anim;
    public GameObject m_dressPers;

    private void Awake() {
        m_anim = GetComponent<Animator>();
        m_endPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
