/*
 * Marks this button as selected among the buttons under its parent. The chosen button gets
 * selectColor, its Outline turned on and selectText; every other one gets white, no outline and
 * noSelectText.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSelect : MonoBehaviour
{
    public Color selectColor;
    public Color selectText;
    public Color noSelectText;
    public bool active;

    public void OnClickButton()
    {
        SelectButton();
    }

    public void SelectButton()
    {
        // While active is false, clicking changes no button's look.
        if (active==false) return;
        // Inactive buttons are not returned, so they keep their old look. Any button found must
        // have an Outline and a Text child.
        var buttons = transform.parent.GetComponentsInChildren<Button>();
        for (int i = 0; i < buttons.Length; i++)
        {
            var button = buttons[i];
            // ColorBlock is a struct, so the copy is changed and then assigned back to the button.
            var colors = button.colors;
            if (buttons[i].GetComponent<ButtonSelect>() == this)
            {
                colors.normalColor = selectColor;
                colors.highlightedColor = selectColor;
                button.colors = colors;
                buttons[i].GetComponentInChildren<Outline>().enabled = true;
                buttons[i].GetComponentInChildren<Text>().color = selectText;
            }
            else
            {
                colors.normalColor = Color.white;
                colors.highlightedColor = Color.white;
                button.colors = colors;
                buttons[i].GetComponentInChildren<Outline>().enabled = false;
                buttons[i].GetComponentInChildren<Text>().color = noSelectText;
            }
        }
    }
}
