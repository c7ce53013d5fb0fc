/*
 * Opens one group in the viewer panel. ManagerDataBase gives each group button its records through
 * Init. OnClick resets the position to the first record and calls Active, which draws it and
 * passes the array on to PanelNext.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonNext : MonoBehaviour
{
    [SerializeField] public GameObject panel;
    [SerializeField] public Text text;
    [SerializeField] public Text progressText;

    public Record[] records;
    private int m_index;
    /// <summary>
    /// Static, so it is shared by all group buttons; it records which one opened the viewer last.
    /// </summary>
    static public ButtonNext lastClickButtonNext;
    public bool gotoFirstImage = true;

    public void Init(Record[] records)
    {
        this.records = records;
    }

    public void Active()
    {
        // With no records, nothing is drawn and PanelNext is left as it was.
        if (records != null && records.Length > 0)
        {
            panel.GetComponent<Image>().sprite = Resources.Load<Sprite>(records[m_index].spriteName);
            text.text = records[m_index].caption + "\r\n" + records[m_index].caption2;
            progressText.text = (m_index + 1).ToString() + " / " + records.Length.ToString();
            PanelNext.records = records;
            // PanelNext.Init sets its own position back to 0, matching the first record drawn
            // here.
            panel.GetComponent<PanelNext>().Init();
        }
    }

    public void OnClick()
    {
        if (gotoFirstImage)
        {
            // Clicking the group that is already open does nothing, so the viewer keeps its
            // current image.
            if (lastClickButtonNext != this)
            {
                lastClickButtonNext = this;
                m_index = 0;
                this.Active();
            }
        }
        else
        {
            lastClickButtonNext = this;
            m_index = 0;
            this.Active();
        }


    }
}
