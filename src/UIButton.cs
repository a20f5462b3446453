using UnityEngine;

/// <summary>
/// A button: onClickButton is raised with the button's object when it is clicked.
/// </summary>
public class UIButton : MonoBehaviour
{
    public event GameObjectDelegate onClickButton;

    void OnMouseUpAsButton()
    {
        if (onClickButton != null)
        {
            onClickButton(gameObject);
        }
    }
}
