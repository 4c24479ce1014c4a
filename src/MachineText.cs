/*
 * Pulses the machine prompt between white and red while it is shown; Hide stops the pulse and
 * clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MachineText : MonoBehaviour
{
    public Text textOnScreen;
    bool isShowing = true;

    float redDirection = 1;

    private void Update()
    {
        if(isShowing)
        {
            // Moves 5 percent of the way toward white or red each frame; green reaching 0.9
            // switches the target to red, and green below 0.1 switches it back, so the colour
            // swings back and forth.
            textOnScreen.color = Color.Lerp(textOnScreen.color, new Color(1, redDirection, redDirection, 1), 0.05f);
            if (textOnScreen.color.g >= 0.9f)
            {
                redDirection = 0;
            }
            if (textOnScreen.color.g < 0.1f)
            {
                redDirection = 1;
            }
        }
    }

    public void Show()
    {
        isShowing = true;
        textOnScreen.text = "Insert token";
    }
    public void Hide()
    {
        isShowing = false;
        textOnScreen.text = string.Empty;
    }
}
