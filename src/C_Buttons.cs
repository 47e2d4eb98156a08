using UnityEngine;

/// <summary>
/// A button: the scene that is tapped hands its type to C_Menu.f_Click.
/// </summary>
public class C_Buttons : MonoBehaviour {
    public C_Enums.me_ButtonType m_type;

    public C_Enums.me_ButtonType f_Click() {
        return m_type;
    }
}
