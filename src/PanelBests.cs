/*
 * Rebuilds the favourites list each time the panel is enabled. Old clones are destroyed and the
 * shared ButtonBestNext.records is cleared. Each stored key whose flag is true and that names a
 * record in managerDataBase.groups then adds that record and a prefab clone labelled with its
 * caption.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelBests : MonoBehaviour
{   
    [SerializeField] public ManagerDataBase managerDataBase;
    
    [SerializeField] public GameObject panelBestNext;
    [SerializeField] public GameObject prefabButton;
    [SerializeField] public GameObject content;
    [SerializeField] public GameObject buttonBest;
    [SerializeField] public GameObject buttonSimple;
    [SerializeField] public Text text;
    
    public Record[] records;

    List<GameObject> listNewButtons = new List<GameObject>();

    /// <summary>
    /// Searches every group and returns the first record with this image name while its flag is
    /// true. On a miss, record is left as it was.
    /// </summary>
    private bool GetRecord(string namePicture, ref Record record)
    {
        foreach (var item in managerDataBase.groups)
        {
            foreach (var itemRecord in item.Value)
            {
                if (itemRecord.spriteName == namePicture && OvveridePlayPrefs.GetBool(namePicture) ==true)
                {
                    record = itemRecord;
                    return true;
                }
            }
        }
        return false;
    }
    private void OnEnable()
    {
        UpdateList();
    }

    public void UpdateList()
    {
        // ButtonBestNext.records is static, so this clears the data that every list button reads.
        ButtonBestNext.records.Clear();
        foreach (var item in listNewButtons)
        {
            // Destroy takes effect at the end of the frame, but the old buttons are out of the
            // list at once.
            Destroy(item);
        }
        listNewButtons.Clear();
        // The prefab stays active while cloning so the clones start active, and it is hidden again
        // at the end.
        prefabButton.SetActive(true);
        string[] keys = OvveridePlayPrefs.GetAllKeys(true);
        if (keys != null)
        {
            foreach (var item in keys)
            {
                Record rec = default(Record);
                // Keys whose flag is false, or that have no matching record, get no button.
                if (GetRecord(item, ref rec))
                {
                    ButtonBestNext.records.Add(rec);
                    var button = GameObject.Instantiate(prefabButton).GetComponent<ButtonBestNext>();
                    listNewButtons.Add(button.gameObject);
                    button.gameObject.GetComponentInChildren<Text>().text = rec.caption;
                    button.transform.SetParent(prefabButton.transform.parent);
                    button.transform.localScale = Vector3.one;
                    // The index equals the record's position, so the third favourite gets 2.
                    // PanelBestNext.OnClickBest relies on this.
                    button.index = ButtonBestNext.records.Count - 1;
                }
            }
        }
        prefabButton.SetActive(false);
    }
}
