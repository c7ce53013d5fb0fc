using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes Escape behave like pressing this object's Button, so back navigation runs the same
/// handler.
/// </summary>
public class ButtonBack : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            this.GetComponent<Button>().onClick.Invoke();
        }
    }
}
