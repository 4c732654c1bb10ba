/*
 * A tab button whose ID names the page it opens. SetSelect swaps the plain icon for the chosen
 * icon and bar, and colours the button and its title. When selected, the title takes the bar's
 * colour, and white otherwise, so restyling the bar also changes the selected title.
 */
using UnityEngine.UI;
using UnityEngine;
using Ixberex;

public class ToggleButton : MonoBehaviour
{
    [SerializeField]
    private Button m_ToggleButton;

    [SerializeField]
    private Image m_Icon;
    [SerializeField]
    private Image m_Icon_Choosed;
    [SerializeField]
    private Image m_Bar_Choosed;

    [SerializeField]
    private Text m_TitleText;

    /// <summary>
    /// Set per button in the inspector; ShopPanel uses it as the page index.
    /// </summary>
    [SerializeField]
    private int m_Id;

    public void SetSelect(bool isSelect)
    {
        m_Icon.gameObject.SetActive(!isSelect);

        m_Bar_Choosed.gameObject.SetActive(isSelect);
        m_Icon_Choosed.gameObject.SetActive(isSelect);
        m_ToggleButton.targetGraphic.color = (isSelect) ? Color.white : Color.grey;
        m_TitleText.color = isSelect ? m_Bar_Choosed.color : Color.white;
    }

    public Button ToggleBtn
    {
        get
        {
            return m_ToggleButton;
        }
    }

    public int ID
    {
        get
        {
            return m_Id;
        }
    }
}
