/*
 * Shows the saved theme choice and turns clicks on items into purchases or selections. Init
 * redraws every lock and selection mark from UserData and runs after each change. An item's index
 * in items is its theme id, and choosing a theme also recolours the skin and menu windows.
 */
using UnityEngine;

/// <summary>
/// The skin window's theme list: an owned theme is chosen for the game, a locked one is bought
/// with gems, and the random item lets each new round pick among the owned ones.
/// </summary>
public class ThemeScrollView : MonoBehaviour
{
    // 解锁一个主题需要的钻石
    public const int ThemePrice = 300;

    public ThemeItem[] items;

    public RandomThemeItem randomThemeItem;

    // 刷新锁定与选中标记
    public void Init()
    {
        bool isRandom = UserData.IsRandomTheme();
        int current = UserData.GetCurrentSelectedThemeID();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetLocked(UserData.IsThemeLocked(i));
            // At most one item is marked, and none while random is on.
            items[i].selected.SetActive(!isRandom && i == current);
        }
        if (isRandom)
        {
            randomThemeItem.ShowSelected();
        }
        else
        {
            randomThemeItem.HideSelected();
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
        foreach (ThemeItem item in items)
        {
            item.SetThemeColor(color);
        }
        randomThemeItem.SetThemeColor(color);
    }

    public void OnSelectTheme(ThemeItem item)
    {
        int id = System.Array.IndexOf(items, item);
        // Buying only unlocks; a later click selects. 250 gems fall short of 300, so the message
        // shows and nothing else changes.
        if (UserData.IsThemeLocked(id))
        {
            if (UserData.GetMoney() < ThemePrice)
            {
                SkinWindow.Instance.ShowNotEnoughMoney();
                return;
            }
            UserData.AddMoney(-ThemePrice);
            UserData.SetThemeState(id, false);
            SkinWindow.Instance.ShowUnlockSuccess();
            SkinWindow.Instance.ShowMoney(false);
            SkinWindow.Instance.UpdateThemeSkinProgress();
        }
        else
        {
            UserData.SetCurrentSelectedThemeID(id);
            // Picking a theme turns random off.
            UserData.SetRandomTheme(false);
            GamePlay.Instance.SelectTheme(id);

            // The colour comes from UserData's table by id, so both windows match the theme just
            // chosen.
            Color color = UserData.GetThemeColor(id);
            SkinWindow.Instance.SetThemeColor(color);
            MenuWindow.Instance.SetThemeColor(color);
        }
        Init();
    }

    public void OnSelectRandom()
    {
        UserData.SetRandomTheme(true);
        Init();
    }
}
