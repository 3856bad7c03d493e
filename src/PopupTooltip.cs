/*
 * Shows a beast ability tooltip whose texts are localized from a mount and a category. Opening
 * takes a JSON string or a TooltipBundle, and a JSON parse failure logs an error and hides the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;
using GA.UI;
using GA;
using I2.Loc;

public class PopupTooltip : MonoBase
{
    /// <summary>
    /// Serializable so JsonUtility can read it; mount and category are the JSON keys.
    /// </summary>
    [System.Serializable]
    public class TooltipBundle
    {
        [SerializeField]
        public string mount;
        [SerializeField]
        public string category;

        public TooltipBundle(string mount, string category)
        {
            this.mount = mount;
            this.category = category;
        }
    }

    public Text Title;
    public Text Body;
    public Text Category;

    public PopupObserver popup;
    protected override void Start()
    {
        popup.onOpenEvent = OnOpenEvent;
        base.Start();
    }

    void OnOpenEvent(object obj)
    {
        TooltipBundle bundle = null;

        try
        {
            if (obj is string)
            {
                bundle = JsonUtility.FromJson<TooltipBundle>(obj as string);
            }
            else if (obj is TooltipBundle)
            {
                bundle = obj as TooltipBundle;
            }
        }
        catch
        {
            Debug.LogError("PopupChestUnlock: UnlockBundle failed ");
            popup.element.Hide();
            return;
        }

        // Keys are built from the bundle: mount wolf and category speed give body
        // beasts/wolf_speed, title beasts/wolf_speed_name and category
        // beasts/ui_collection_speed_ability.
        Body.text = LanguageTools.Translate("beasts/" + bundle.mount + "_" + bundle.category, true);
        
        Debug.Log("searching: beasts/" + bundle.mount + "_" + bundle.category + "_name");
        Title.text = LanguageTools.Translate("beasts/" + bundle.mount + "_" + bundle.category + "_name", true);

        Debug.Log("searching: beasts/" + bundle.category);
        Category.text = LanguageTools.Translate("beasts/ui_collection_" + bundle.category + "_ability", true);
    }
}
