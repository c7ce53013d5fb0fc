/*
 * Steps through the favourites snapshot for one direction, wrapping at both ends. It redraws the
 * image, caption and counter, and shows either the Best or the Simple button to match the stored
 * flag. ButtonBestNext sets records and calls Init before the first step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBestNext : MonoBehaviour
{
    public Text progressText;
    public GameObject selfButton;

    public Image image;
    public GameObject buttonBest;
    public GameObject buttonSimple;
    public bool forwardDir;
    public Text text;
    public static Record[] records;

    /// <summary>
    /// Static, so every PanelBestNext instance shares one position.
    /// </summary>
    static int m_index;

    public void Init(int index, GameObject button)
    {
        selfButton = button;
        m_index = index;
        // records must already be set and index must be in range; ButtonBestNext sets both just
        // before calling this.
        bool favourite = OvveridePlayPrefs.GetBool(records[m_index].spriteName);
        buttonBest.SetActive(favourite);
        buttonSimple.SetActive(!favourite);
    }

    public void OnClick()
    {
        Switches();
    }

    void Switches()
    {
        if (forwardDir)
        {
            m_index++;
            // For example, with 3 records, stepping forward from 2 gives 0, and stepping back from
            // 0 gives 2.
            if (m_index >= records.Length) m_index = 0;
        }
        else
        {
            m_index--;
            if (m_index < 0) m_index = records.Length - 1;
        }
        image.sprite = Resources.Load<Sprite>(records[m_index].spriteName);
        text.text = records[m_index].caption + "\r\n" + records[m_index].caption2;
        progressText.text = (m_index + 1).ToString() + " / " + records.Length.ToString();
        // The flag is read again on every step, so the toggle reflects what was stored, including
        // earlier clicks.
        bool favourite = OvveridePlayPrefs.GetBool(records[m_index].spriteName);
        buttonBest.SetActive(favourite);
        buttonSimple.SetActive(!favourite);
    }

    /// <summary>
    /// Removing the favourite hides the list button of the card shown, but the list itself is
    /// only rebuilt on the next OnEnable.
    /// </summary>
    public void OnClickBest()
    {
        // This match works because PanelBests gave each list button its position in the same list
        // this array was copied from.
        foreach (var button in selfButton.transform.parent.GetComponentsInChildren<ButtonBestNext>())
        {
            if (button.index == m_index) button.gameObject.SetActive(false);
        }
        OvveridePlayPrefs.SetBool(records[m_index].spriteName, false);
    }

    public void OnClickSimple()
    {
        OvveridePlayPrefs.SetBool(records[m_index].spriteName, true);
    }
}
