/*
 * Each time its PopupObserver opens it, fills the title and body texts from the localization keys
 * in titleKey and bodyKey.
 */
using GA.UI;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughPopup : MonoBase
{
    public Text Title;
    public Text Body;
    public string titleKey;
    public string bodyKey;

    public PopupObserver popup;
    protected override void Start()
    {
        popup.onOpenEvent = OnOpenEvent;
        base.Start();
    }
    void OnOpenEvent(object obj)
    {
        Title.text = ScriptLocalization.Get(titleKey);
        Body.text = ScriptLocalization.Get(bodyKey);
    }

}
