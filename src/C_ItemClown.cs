/*
 * A tappable clown prop. f_Lifting hides it, shows its lift object, sets the mc_pedro animator
 * bool named by the m_item enum value and plays clip m_Audio. After the clip's length, f_StopLift
 * undoes the lift. Then, 0.3 s later, f_Act shows the prop again and releases C_Game6's m_animPlay
 * lock.
 */
using UnityEngine;
using UnityEngine.UI;

public class C_ItemClown : MonoBehaviour {
    Vector3 m_startPos;
    public Transform m_liftObj;
    public C_Enums.me_itemClown m_item;
    public int m_Audio;
	// Use this for initialization
	void Awake () {
        m_startPos = transform.position;
    }
    
	// Use this for initialization
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void f_Init() {
        gameObject.SetActive(true);
        m_liftObj.gameObject.SetActive(false);
    }

    public void f_Lifting() {
        C_Game6.instance.m_animPlay = true;
        m_liftObj.gameObject.SetActive(true);
        C_Game6.instance.mc_pedro.m_anim.SetBool(m_item.ToString(), true);
        C_Sound.instance.f_PlayAction2(m_Audio);
        C_Sound.instance.mh_audioAction2.loop = false;
        gameObject.SetActive(false);

        // m_Audio must be a valid index into ml_audioAction2, which supplies both the clip and
        // this delay.
        Invoke("f_StopLift", C_Sound.instance.ml_audioAction2[m_Audio].length);
    }
    public void f_StopLift() {
        C_Sound.instance.mh_audioAction2.loop = false;
        C_Game6.instance.mc_pedro.m_anim.SetBool(m_item.ToString(), false);
        m_liftObj.gameObject.SetActive(false);
        Invoke("f_Act", 0.3f);
    }
    void f_Act() {
        gameObject.SetActive(true);
        C_Game6.instance.m_animPlay = false;
    }
}
