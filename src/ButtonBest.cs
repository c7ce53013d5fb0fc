/*
 * Enables the attached Button only if at least one flag stored through OvveridePlayPrefs reads
 * true, rechecked on each enable; with nothing stored it stays disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBest : MonoBehaviour
{
    private void OnEnable()
    {
        bool hasFavourite = false;
        string[] keys = OvveridePlayPrefs.GetAllKeys(true);
        if (keys != null)
        {
            foreach (var item in keys)
            {
                // The scan stops at the first true flag, because one favourite is enough.
                if (OvveridePlayPrefs.GetBool(item) == true)
                {
                    hasFavourite = true;
                    break;
                }
            }
        }
        GetComponent<Button>().interactable = hasFavourite;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
