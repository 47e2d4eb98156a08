using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One language: its list of voice clips is looked up by index in C_Sound.
/// </summary>
public class C_Lang : MonoBehaviour {
    public C_Enums.me_Local m_lang;

    public List<AudioClip> ml_action = new List<AudioClip>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void f_Click() {
        C_Sound.instance.f_ChangeLang(m_lang);
    }
}
