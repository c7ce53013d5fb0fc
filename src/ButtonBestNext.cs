/*
 * Shows one favourite chosen from the shared list in the viewer panel, and hands the list and the
 * starting position to PanelBestNext.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonBestNext : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every list button; PanelBests clears and refills it each time it
    /// rebuilds the list.
    /// </summary>
    static public List<Record> records = new List<Record>();
    [SerializeField] public GameObject panel;
    [SerializeField] public Text text;
    /// <summary>
    /// Position of this button's record in records, assigned by PanelBests.
    /// </summary>
    public int index;
    public Text progressText;

    public void OnClick()
    {
        panel.GetComponent<Image>().sprite = Resources.Load<Sprite>(records[index].spriteName);
        text.text = records[index].caption + "\r\n" + records[index].caption2;
        progressText.text = ((index+1).ToString()) + " / " + records.Count;
        // ToArray gives the panel a snapshot, so later changes to the list don't reach it until
        // the next click.
        PanelBestNext.records = records.ToArray();
        panel.GetComponent<PanelBestNext>().Init(index, gameObject);
    }

    /// <summary>
    /// Here "Best" removes the favourite mark and "Simple" sets it, as in PanelNext.
    /// </summary>
    public void OnClickBest()
    {
        OvveridePlayPrefs.SetBool(records[index].spriteName, false);
    }

    public void OnClickSimple()
    {
        OvveridePlayPrefs.SetBool(records[index].spriteName, true);
    }
}
