/*
 * A liftable prop in the C_Game3 location. f_Lifting picks one of three animator bools on mc_dog
 * by m_itemType, hides the prop and sets C_Game3's m_lifting flag. f_StopLift clears all three
 * bools after 2 s, and f_StopLift2 clears m_lifting 3 s later, so the flag is held about 5 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class C_ItemStrongMan : MonoBehaviour {
    Vector3 m_startPos;
    public C_Enums.me_itemType m_itemType;
    public Transform m_liftObj;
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
        transform.position = m_startPos;
        m_liftObj.gameObject.SetActive(false);
    }

    public void f_PlayGood() {
        // Random.Range with ints excludes the upper bound, so this plays clip 10 or 11.
        C_Sound.instance.f_PlayAction(Random.Range(10, 12));
    }
    //Lifting item
    public void f_Lifting () {
        C_Game3.instance.m_lifting = true;
        // Only the Item type shows its lift object, calls f_Aplodis and schedules f_PlayGood; the
        // other two cases play the same two fixed clips.
        if (m_itemType == C_Enums.me_itemType.Item) {
            m_liftObj.gameObject.SetActive(true);
            C_Game3.instance.mc_dog.m_anim.SetBool("lifting_item", true);
            gameObject.SetActive(false);
            C_Game3.instance.f_Aplodis();
            Invoke("f_PlayGood", 1.5f);
        }
        else if(m_itemType == C_Enums.me_itemType.Pers) {
            C_Sound.instance.f_PlayAction2(1);
            C_Sound.instance.f_PlayAction(9);
            C_Game3.instance.mc_dog.m_anim.SetBool("lifting_pers", true);
            gameObject.SetActive(false);
        }
        else {
            C_Sound.instance.f_PlayAction2(1);
            C_Sound.instance.f_PlayAction(9);
            C_Game3.instance.mc_dog.m_anim.SetBool("lifting_pers2", true);
            gameObject.SetActive(false);
        }
        Invoke("f_StopLift", 2f);
    }

    void f_StopLift() {
        C_Game3.instance.mc_dog.m_anim.SetBool("lifting_item", false);
        C_Game3.instance.mc_dog.m_anim.SetBool("lifting_pers", false);
        C_Game3.instance.mc_dog.m_anim.SetBool("lifting_pers2", false);
        Invoke("f_StopLift2", 3f);
    }

    void f_StopLift2() {
        C_Game3.instance.m_lifting = false;
    }
}
