/*
 * A central audio player with three AudioSources: mh_audioAction for voice lines taken from the
 * current C_Lang, mh_audioAction2 for effects, and mh_audioAction3 for background loops. The
 * effect and background sources both draw clips by index from ml_audioAction2. Each play method
 * returns early when m_soundOn is false. Voice lines can also be queued in ml_audioPull and played
 * one after another by the PlayPull coroutine; f_PlayAction, f_EntranceGame and f_StopSound cancel
 * that queue and clear it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class C_Sound : MonoBehaviour {
    public static C_Sound instance { get; private set; }

    C_Lang m_currentLang;
    public AudioSource mh_audioAction;
    public AudioSource mh_audioAction2;
    public AudioSource mh_audioAction3;

    public bool m_soundOn;

    public SpriteRenderer mh_sprRend;
    public Sprite m_vkl;
    public Sprite m_vikl;

    public List<C_Lang> ml_lang = new List<C_Lang>();

    List<AudioClip> ml_audioPull = new List<AudioClip>();

    public List<AudioClip> ml_audioAction2 = new List<AudioClip>();

    private void Awake() {
        instance = this;
        m_soundOn = true;
    }
	
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    // on/off sound
    public void f_ChangeSound() {
        m_soundOn = !m_soundOn;
        if (m_soundOn) {
            mh_audioAction3.Play();
            mh_sprRend.sprite = m_vkl;
        }
        else {
            // Only the background source is paused or resumed; the voice and effect sources are
            // left as they are.
            mh_audioAction3.Pause();
            mh_sprRend.sprite = m_vikl;
        }
    }

    public void f_StopSound() {
        StopCoroutine("PlayPull");
        ml_audioPull.Clear();

        mh_audioAction.Stop();
        mh_audioAction2.Stop();
        mh_audioAction3.Stop();
    }
    // play action
    public void f_PlayAction(int _i) {
        if (!m_soundOn) return;
        // Cancelling the queue stops a pending queued line from replacing this clip when its wait
        // ends.
        StopCoroutine("PlayPull");
        ml_audioPull.Clear();
        mh_audioAction.clip = m_currentLang.ml_action[_i];
        mh_audioAction.Play();
    }
    // play action
    public void f_PlayAction2(int _i) {
        if (!m_soundOn) return;
        mh_audioAction2.clip = ml_audioAction2[_i];
        mh_audioAction2.Play();
    }
    // play action
    public void f_PlayAction3(int _i) {
        if (!m_soundOn) return;
        mh_audioAction3.clip = ml_audioAction2[_i];
        mh_audioAction3.Play();
    }
    // play entrance and word game
    public void f_EntranceGame(int _i) {
        if (!m_soundOn) return;
        StopCoroutine("PlayPull");
        ml_audioPull.Clear();
        // Queues ml_action[4] ahead of the game's own line: f_EntranceGame(7) plays index 4, waits
        // for its length, then plays index 7.
        ml_audioPull.Add(m_currentLang.ml_action[4]);
        ml_audioPull.Add(m_currentLang.ml_action[_i]);
        StartCoroutine("PlayPull");
    }

    IEnumerator PlayPull() {
        if (m_soundOn) {
            int i = 0;
            bool NonStop = true;
            while(NonStop) {
                mh_audioAction.clip = ml_audioPull[i];
                mh_audioAction.Play();

                // Waits for the clip's full length before moving on, so a queued sequence takes
                // the sum of its clip lengths.
                yield return new WaitForSeconds(mh_audioAction.clip.length);
                i++;
                if(i == ml_audioPull.Count) {
                    NonStop = false;
                }
            }
        }
        
        ml_audioPull.Clear();
    }

    public C_Lang f_ChangeLang(C_Enums.me_Local _lang) {
        C_Lang _newLang = null;

        for(int i = 0; i < ml_lang.Count; i++) {
            if(_lang == ml_lang[i].m_lang) {
                _newLang = ml_lang[i];
                break;
            }
        }

        // If no entry in ml_lang matches, m_currentLang becomes null.
        m_currentLang = _newLang;
        return _newLang;
    }

    public static C_Enums.me_Local f_GetLang() {
        // Russian and Ukrainian both map to RUS; any language not listed falls back to ENG.
        if (Application.systemLanguage == SystemLanguage.Russian) return C_Enums.me_Local.RUS;
        if (Application.systemLanguage == SystemLanguage.Ukrainian) return C_Enums.me_Local.RUS;
        if (Application.systemLanguage == SystemLanguage.English) return C_Enums.me_Local.ENG;
        if (Application.systemLanguage == SystemLanguage.French) return C_Enums.me_Local.FRA;
        if (Application.systemLanguage == SystemLanguage.Portuguese) return C_Enums.me_Local.PORT;
        if (Application.systemLanguage == SystemLanguage.Spanish) return C_Enums.me_Local.ISP;
        return C_Enums.me_Local.ENG;
    }
}
