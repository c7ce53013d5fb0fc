/*
 * Stores boolean flags in one PlayerPrefs string under "AllKeys", as entries like ";cat,1;dog,0".
 * GetAllKeys splits it, GetBool searches it, and SetBool appends an entry or overwrites its one
 * digit, then saves at once.
 */
using UnityEngine;

public static class OvveridePlayPrefs
{
    public static string[] GetAllKeys(bool subkeys)
    {
        // Returns null when no flag has been stored yet.
        if (PlayerPrefs.HasKey("AllKeys") == false) return null;
        string[] keys = PlayerPrefs.GetString("AllKeys").Split(new char[1] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

        if (subkeys == true)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                // With subkeys, "cat,1" becomes "cat"; key order follows the order of first
                // writes.
                keys[i] = keys[i].Split(new char[1] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)[0];
            }
        }
        return keys;
    }

    public static bool GetBool(string key)
    {
        string[] keys = GetAllKeys(false);
        if (keys == null) return false;
        for (int j = 0; j < keys.Length; j++)
        {
            var item = keys[j].Split(new char[1] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (key == item[0])
            {
                // Only "1" counts as true; a key that was never stored also reads false.
                return (item[1] == "1");
            }
        }
        return false;
    }

    public static void SetBool(string key, bool value)
    {
        string keyValue = PlayerPrefs.GetString("AllKeys", string.Empty);
        // Including ";" and "," keeps "cat" from matching inside ";wildcat," or ";cats,".
        string entry = ";" + key + ",";
        if (!keyValue.Contains(entry))
        {
            keyValue += (";" + key + "," + ((value == false) ? "0" : "1"));
        }
        else
        {
            // For example, ";cat,1;dog,0" with SetBool("dog", true) finds the entry at 6, which
            // gives index 11. The "0" there is replaced, giving ";cat,1;dog,1".
            int index = keyValue.IndexOf(entry) + entry.Length;
            keyValue = keyValue.Remove(index, 1);
            keyValue = keyValue.Insert(index, (value == false) ? "0" : "1");
        }
        PlayerPrefs.SetString("AllKeys", keyValue);
        PlayerPrefs.Save();
    }
}
