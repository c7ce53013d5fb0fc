/*
 * Quits the application when OnClick runs; Application.Quit is ignored in the editor.
 */
using UnityEngine;

public class ButtonQuit : MonoBehaviour
{
    public void OnClick()
    {
        Application.Quit();
    }
}
