using GA;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an icon from IconResourceContainer on its Image; a selected icon uses the
/// "&lt;name&gt;_selected" item when there is one.
/// </summary>
[RequireComponent(typeof(Image))]
public class IconImage : MonoBehaviour
{
    public void Init(string iconName, bool selected = false)
    {
        var icon = IconResourceContainer.Get.GetItem(iconName);
        if (selected)
        {
            icon = IconResourceContainer.Get.GetItem(iconName + "_selected", icon);
        }
        GetComponent<Image>().sprite = icon != null ? icon.image : null;
    }
}
