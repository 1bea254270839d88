/*
 * Groups the store screen's labels, icons, buy button and navigation arrows so they can be
 * assigned together in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class GameStore 
{
	public UILabel _currentBullets;
	public UILabel _currentMedics;
	public UILabel _currentCoins;
    public UILabel _currentItemPrice;
    public GameObject _buyButton;
    public GameObject _previousNavigation;
    public GameObject _nextNavigation;

    public UILabel _topLabel;
    public UISprite _purchaseTypeIcon;
    public UILabel _productDescriptionLabel;
}
