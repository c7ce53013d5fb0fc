/*
 * Reads a comma-separated table from Resources, turns its rows into Records grouped by the fourth
 * field, and builds one group button per group by cloning prefabButton. The first group is then
 * opened and marked selected. PanelBests looks up favourites in groups.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ManagerDataBase : MonoBehaviour
{
    public string tableName;
    public GameObject panel;
    public GameObject prefabButton;

    public Dictionary<string, List<Record>> groups = new Dictionary<string, List<Record>>();

    void Start()
    {
        // If no TextAsset has this name, asset is null and the next line throws.
        var asset = Resources.Load(tableName) as TextAsset;
        // Rows must end with CRLF; blank lines are dropped before the header is skipped.
        var lines = asset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        var records = new List<Record>();
        bool headerSkipped = false;
        foreach (var stringRecord in lines)
        {
            if (headerSkipped == false)
            {
                headerSkipped = true;
                continue;
            }
            // Empty fields keep their place; a row with fewer than four fields throws.
            var fieldRecord = stringRecord.Split(new string[] { "," }, System.StringSplitOptions.None);
            // Rows in the group named "menu" are left out.
            if (fieldRecord[3] == "menu") continue;
            // The field order is image, caption, caption2, group. For example,
            // "cat,Cat,Small,Animals" gives spriteName "cat" and groupName "Animals".
            Record record = new Record() { sprite = null, spriteName = fieldRecord[0], groupName = fieldRecord[3], caption = fieldRecord[1], caption2 = fieldRecord[2] };
            records.Add(record);
        }
        foreach (var record in records)
        {
            if (!groups.ContainsKey(record.groupName))
            {
                groups.Add(record.groupName, new List<Record>());
            }
            // Each group keeps its records in file order.
            groups[record.groupName].Add(record);
        }


        bool first = false;
        foreach (var item in groups)
        {
            var button = GameObject.Instantiate(prefabButton).GetComponent<ButtonNext>();
            button.gameObject.GetComponentInChildren<Text>().text = item.Key;
            // The clones sit beside the prefab under its parent. Their scale is reset because
            // SetParent keeps the world scale.
            button.transform.SetParent(prefabButton.transform.parent);
            button.transform.localScale = Vector3.one;
            var itemRecord = item.Value.ToArray();
            button.Init(itemRecord);
            if (first == false)
            {
                first = true;
                // Opening the first group also sets lastClickButtonNext, so clicking that group
                // again later does nothing.
                button.OnClick();
                button.GetComponent<ButtonSelect>().SelectButton();
            }
        }

        // The prefab is hidden only after cloning, so the clones start active.
        prefabButton.SetActive(false);
    }
}
