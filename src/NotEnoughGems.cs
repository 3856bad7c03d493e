/*
 * Sends the player from a purchase confirmation to the store's gems category. The click hides
 * Popup/ConfirmPurchase and scrolls the scene's StoreMenu there, looking it up again if Start
 * found none.
 */
using DoozyUI;
using GA;
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughGems : MonoBehaviour
{
    public Button closeBuyMoreGemsPopUp;
    public Button buyMoreGems;
    public StoreMenu storeMenu;

    void Start()
    {
        storeMenu = FindObjectOfType<StoreMenu>();
    }

    public void onClickedBuyMoreGemsButton()
    {
        UIManager.HideUiElement("Popup/ConfirmPurchase");
        if (storeMenu == null)
        {
            storeMenu = FindObjectOfType<StoreMenu>();
        }

        if (storeMenu)
        {
            storeMenu.SetPositionToCategory("gems");
        }
    }

    public void onClickedCloseBuyMoreGemsPopUpButton()
    {

    }
}
