/*
 * Steps through the open group's records for one direction, wrapping at both ends. It redraws the
 * image, caption and counter, and shows either the Best or the Simple button to match the stored
 * flag. ButtonNext.Active sets records and calls Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelNext : MonoBehaviour
{
    public Text progressText;
    [SerializeField] public Image targetImage;
    [SerializeField] public GameObject buttonBest;
    [SerializeField] public GameObject buttonSimple;
    [SerializeField] public bool forwardDir;
    [SerializeField] public Text text;
    public static Record[] records;

    /// <summary>
    /// Static, so every PanelNext instance shares one position, and Init resets it for all of them.
    /// </summary>
    static int m_index;

    public void Init()
    {
        // Init does not redraw the image; ButtonNext.Active has already drawn record 0.
        m_index = 0;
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
            // For example, with 4 records, stepping forward from 3 gives 0, and stepping back from
            // 0 gives 3.
            if (m_index >= records.Length) m_index = 0;
        }
        else
        {
            m_index--;
            if (m_index < 0) m_index = records.Length - 1;
        }
        targetImage.sprite = Resources.Load<Sprite>(records[m_index].spriteName);
        text.text = records[m_index].caption + "\r\n" + records[m_index].caption2;
        progressText.text = (m_index + 1).ToString() + " / " + records.Length.ToString();
        // The flag is read again from storage on each step, so the toggle matches the record now
        // shown.
        bool favourite = OvveridePlayPrefs.GetBool(records[m_index].spriteName);
        buttonBest.SetActive(favourite);
        buttonSimple.SetActive(!favourite);
    }

    /// <summary>
    /// Here "Best" clears the favourite mark and "Simple" sets it.
    /// </summary>
    public void OnClickBest()
    {
        OvveridePlayPrefs.SetBool(records[m_index].spriteName, false);
    }

    public void OnClickSimple()
    {
        OvveridePlayPrefs.SetBool(records[m_index].spriteName, true);
    }
}
