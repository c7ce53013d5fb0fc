/*
 * Clears every PlayerPrefs entry, favourites included, from the component's editor context menu.
 */
using UnityEngine;

public class DeletePlayPrefs : MonoBehaviour
{
    [ContextMenu("Delete Saves")]
    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
}
