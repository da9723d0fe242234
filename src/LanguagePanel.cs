/*
 * Language-selection panel: each language button switches the game language through
 * Language.SwitchLanguage, then hides this panel and shows the settings panel held by
 * GameManager.Instance; closing returns to settings without switching.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguagePanel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        // Activating this GameObject also activates its child objects, including the language
        // buttons.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void ButtonLanguageZH()
    {
        //设置中文
        Language.SwitchLanguage(LanguageCode.ZH);
        Hide();
        GameManager.Instance.settingPanel.Show();
    }

    private void ButtonLanguageEN()
    {
        //设置英文
        Language.SwitchLanguage(LanguageCode.EN);
        Hide();
        GameManager.Instance.settingPanel.Show();
    }

    private void ButtonClose()
    {
        Hide();
        GameManager.Instance.settingPanel.Show();
    }
}
