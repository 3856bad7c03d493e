/*
 * Represents one leaderboard row. Leaderboard fills its three strings and calls the reward and
 * position setters right after cloning, and Start then copies the strings into the Text fields.
 * Rewards arrive as strings: the chest value picks which of four chest objects is shown, and the
 * gold and gem values either show a number or hide the image. The position change picks one of
 * three markers and a signed label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class leaderboardEntry : MonoBehaviour
{

    /// <summary>
    /// These must be set before Start runs. Changes made after that are not copied to the Text
    /// fields.
    /// </summary>
    public string rankString;
    public string usernameString;
    public string scoreString;

    public Transform entryRewardContainer;

    public Image GemImage;
    public Text GemText;
    public Image GoldImage;
    public Text GoldText;

    public GameObject DivisionIcon;
    public GameObject ChestWood;
    public GameObject ChestGold;
    public GameObject ChestSilver;
    public GameObject ChestPlatinum;

    public GameObject PlayerArrow;

    public GameObject PositionUp;
    public GameObject PositionDown;
    public GameObject PositionSame;
    public Text PositionText;

    public Text rank;
    public Text username;
    public Text score;
    // Use this for initialization
    void Start()
    {
        rank.text = rankString;
        username.text = usernameString;
        score.text = scoreString;
    }

	/// <summary>
	/// Not used yet, but for future reward stuff
	/// This function is designed solely as an easy way to add 
	/// reward items to this table
	/// </summary>
	/// <param name="type"></param>
	/// <param name="category"></param>
	/// <param name="iconReference"></param>
	/// <param name="value"></param>
	public void AddRewardItem(string type, string category, string iconReference, int value){
		
	}

    public void SetChestReward(string value)
    {
        // A null value hides all four chests and posts no capture event.
        if (value == null)
        {
            ChestWood.SetActive(false);
            ChestSilver.SetActive(false);
            ChestGold.SetActive(false);
            ChestPlatinum.SetActive(false);
            return;
        }

        // Only the player's own row, the one that keeps its arrow, posts a chest capture event.
        if (PlayerArrow.activeSelf)
            Notification.Post("chest_capture", new object[] { "earned", "league_" + value });

        // Both "0" and "ChestWood" show the wood chest. Any value that matches no name, such as
        // "-1", hides all four.
        ChestWood.SetActive(value.Equals("0") | value.Equals("ChestWood"));
        ChestSilver.SetActive(value.Equals("ChestSilver"));
        ChestGold.SetActive(value.Equals("ChestGold"));
        ChestPlatinum.SetActive(value.Equals("ChestPlatinum"));
    }

    /// <summary>
    /// "250" shows the image and "250". "0" hides both the image and the text. A negative number or
    /// unparsable text hides only the image and sets the text to "---", leaving the text object's
    /// active state as it was.
    /// </summary>
    public void SetGemReward(string value)
    {
        int gemVal = 0;
        if (int.TryParse(value, out gemVal))
        {
            if (gemVal < 0)
            {
                GemImage.gameObject.SetActive(false);
                GemText.text = "---";
                return;
            }

            bool hideReward = value.Equals("0") | value.Equals("None");
            GemImage.gameObject.SetActive(!hideReward);
            GemText.gameObject.SetActive(!hideReward);
            GemText.text = value;
        }
        else //empty because there wasn't a val
        {
            GemImage.gameObject.SetActive(false);
            GemText.text = "---";
        }
    }

    /// <summary>
    /// Follows the same rules as SetGemReward, applied to the gold image and text.
    /// </summary>
    public void SetGoldReward(string value)
    {
        int goldVal = 0;
        if (int.TryParse(value, out goldVal))
        {
            if (goldVal < 0)
            {
                GoldImage.gameObject.SetActive(false);
                GoldText.text = "---";
                return;
            }

            bool hideReward = value.Equals("0") | value.Equals("None");
            GoldImage.gameObject.SetActive(!hideReward);
            GoldText.gameObject.SetActive(!hideReward);
            GoldText.text = value;
        }
        else //empty because there wasn't a val
        {
            GoldImage.gameObject.SetActive(false);
            GoldText.text = "---";
        }
    }

    /// <summary>
    /// A change of 2 shows the up marker and "+2", and -3 shows the down marker and "-3". Zero
    /// shows the same-position marker and hides the text.
    /// </summary>
    public void SetPositionChange(int change)
    {
        PositionSame.SetActive(change == 0);
        PositionUp.SetActive(change > 0);
        PositionDown.SetActive(change < 0);
        PositionText.gameObject.SetActive(change != 0);
        string display = string.Empty;
        if (change > 0)
            display = "+" + change;
        else
            display = change.ToString();
        PositionText.text = display;
    }

    public class EntryRewardItem : MonoBehaviour
    {
        public IconImage icon;
		public Text valueText;
	}
}
