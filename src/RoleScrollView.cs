/*
 * Shows the saved character choice and turns clicks on items into purchases or selections. Init
 * redraws every lock and selection mark from UserData, and OnSelectChar and OnSelectRandom call it
 * after changing that state. An item's index in items is its character id.
 */
using UnityEngine;

/// <summary>
/// The skin window's character list: an owned character is chosen for the game, a locked one is
/// bought with gems, and the random item lets each new round pick among the owned ones.
/// </summary>
public class RoleScrollView : MonoBehaviour
{
    // 解锁一个角色需要的钻石
    public const int CharPrice = 200;

    public CharItem[] items;

    public RandomCharItem randomCharItem;

    // 刷新锁定与选中标记
    public void Init()
    {
        bool isRandom = UserData.IsRandomChar();
        int current = UserData.GetCurrentSelectedCharID();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetLocked(UserData.IsCharLocked(i));
            // The mark shows only while random is off, so at most one item carries it.
            items[i].selected.SetActive(!isRandom && i == current);
        }
        if (isRandom)
        {
            randomCharItem.ShowSelected();
        }
        else
        {
            randomCharItem.HideSelected();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetThemeColor(Color color)
    {
        foreach (CharItem item in items)
        {
            item.SetThemeColor(color);
        }
        randomCharItem.SetThemeColor(color);
    }

    public void OnSelectChar(CharItem item)
    {
        int id = System.Array.IndexOf(items, item);
        // Buying only unlocks; a later click on the same item selects it. With 150 gems the price
        // of 200 is not met, so the message shows and nothing else changes.
        if (UserData.IsCharLocked(id))
        {
            if (UserData.GetMoney() < CharPrice)
            {
                SkinWindow.Instance.ShowNotEnoughMoney();
                return;
            }
            UserData.AddMoney(-CharPrice);
            UserData.SetCharState(id, false);
            SkinWindow.Instance.ShowUnlockSuccess();
            SkinWindow.Instance.ShowMoney(false);
            SkinWindow.Instance.UpdateCharSkinProgress();
        }
        else
        {
            UserData.SetCurrentSelectedCharID(id);
            UserData.SetRandomChar(false);
            // Choosing a character turns random off and hands the id to GamePlay's roleMgr at
            // once.
            GamePlay.Instance.roleMgr.SelectRole(id);
        }
        Init();
    }

    public void OnSelectRandom()
    {
        UserData.SetRandomChar(true);
        Init();
    }
}
