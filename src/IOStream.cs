/*
 * Static helpers that store store and progress data in PlayerPrefs. Ownership is stored under the
 * content type name plus the item index, and the value is that index itself. Selection is stored
 * once per type under "Selected Item " plus the type name. Coins, bullets and medic kits each have
 * a single counter key, with defaults of 10000, 0 and 5 when unset.
 */
using UnityEngine;

public class IOStream : MonoBehaviour 
{
    private const string _selectedItemKey  = "Selected Item ";
    private const string _equippedKey      = "Equip ";
    private const int _armorIndex          = 0;
   
    public static bool isItemPurchased(StoreContentType _contentType, int _itemIndex)
    {
        string _localKey    =   _contentType.ToString() + _itemIndex;
        // For example, owning item 2 of WEAPONS means key "WEAPONS2" holds 2. A missing key
        // returns -1, which never matches an index of 0 or more.
        return  PlayerPrefs.GetInt(_localKey, -1) == _itemIndex ? true : false;
    }

    public static int getAvailableGoldCoins()
    {
        return PlayerPrefs.GetInt(Currency.COINS.ToString() , 10000);
    }

    public static int getAvailableBullets()
    {
        return PlayerPrefs.GetInt(StoreContentType.BULLETS.ToString(), 0);
    }

    public static int getAvailableMedicKits()
    {
        return PlayerPrefs.GetInt(StoreContentType.HEALTH_KIT.ToString(), 5);
    }

    public static bool isEnoughCoinsAvailable(int _requiredCoins)
    {
        return PlayerPrefs.GetInt(Currency.COINS.ToString(), 10000) >= _requiredCoins ? true : false;
    }

    public static void defaultPurchaseItem(StoreContentType _contentType, int _itemIndex)
    {
        string _localKey                        = _contentType.ToString() + _itemIndex;
        PlayerPrefs.SetInt(_localKey, _itemIndex);
    }

    /// <summary>
    /// Records ownership and deducts the price without checking the balance; isEnoughCoinsAvailable
    /// is the separate check.
    /// </summary>
    public static void purchaseItem(StoreContentType _contentType, int _itemIndex, int _itemPrice)
    {
        string _localKey                        = _contentType.ToString() + _itemIndex;
        PlayerPrefs.SetInt(_localKey, _itemIndex);
        deduceCoins(_itemPrice);
    }

    public static void deduceCoins(int _itemPrice)
    {
        PlayerPrefs.SetInt(Currency.COINS.ToString(), getAvailableGoldCoins() - _itemPrice);
    }

    public static bool isItemSelected(StoreContentType _contentType, int _itemIndex)
    {
        // A single key per type means selecting a new item replaces the previous choice.
        string _localKey                        = _selectedItemKey + _contentType;
        return  PlayerPrefs.GetInt(_localKey, -1) == _itemIndex ? true : false;
    }

    public static void selectedItem(StoreContentType _contentType, int _itemIndex)
    {
        string _localKey                        = _selectedItemKey + _contentType;
        PlayerPrefs.SetInt(_localKey, _itemIndex);
    }

    public static void addCoins(int _ammount)
    {
        PlayerPrefs.SetInt(Currency.COINS.ToString(), PlayerPrefs.GetInt(Currency.COINS.ToString(), 10000) + _ammount);
    }

    public static void addItem(StoreContentType _contentType, int _itemCount)
    {
        // Reads medic kits through their default of 5, so the first add on fresh data gives 5 plus
        // the added count. Other types start from 0.
        int _currentCount = _contentType == StoreContentType.HEALTH_KIT ? getAvailableMedicKits() : PlayerPrefs.GetInt(_contentType.ToString(), 0);
        PlayerPrefs.SetInt(_contentType.ToString(), _currentCount + _itemCount);
    }

    public static bool isArmorAvailable()
    {
        // Armor counts as available only when armor item 0 is the selected armor.
        return isItemSelected(StoreContentType.ARMOR, _armorIndex);
    }

    public static void useMedicalKit()
    {
        PlayerPrefs.SetInt(StoreContentType.HEALTH_KIT.ToString() , getAvailableMedicKits() - 1);
    }

    public static void availableBulletUsed()
    {
        // Keeps the count from going below zero when no bullets remain.
        PlayerPrefs.SetInt(StoreContentType.BULLETS.ToString(), getAvailableBullets() > 0 ?  getAvailableBullets() - 1 : 0);
    }

    public static int getGunSelected()
    {
        string _localKey = _selectedItemKey + StoreContentType.WEAPONS.ToString();
        return PlayerPrefs.GetInt(_localKey, 0);  
    }
}
