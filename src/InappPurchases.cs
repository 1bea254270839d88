using UnityEngine;

/// <summary>
/// Grants the coin pack chosen in the store once its rewarded video has been watched; the video
/// is what pays for it.
/// </summary>
public class InappPurchases : MonoBehaviour
{
    private int _purchaseResultCount;
    private RemoteItem _remoteItem;

    public void setVariables(int _resultCount, RemoteItem _item)
    {
        _purchaseResultCount = _resultCount;
        _remoteItem = _item;
    }

    public void Purchase(string _inappKey)
    {
        IOStream.addCoins(_purchaseResultCount);
        _remoteItem.updateBaseClassPurchased();
        Debug.Log("Inapp item granted: " + _inappKey);
    }
}
