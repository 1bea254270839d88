/*
 * Tracks the player's health and armor during gameplay. Armor absorbs hits first, each hit adds to
 * a blood overlay that fades every frame, and reaching zero health ends the game once. Medic kits,
 * counted by IOStream, restore full health.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	/// <summary>
	/// Shared handle set in Start for other gameplay scripts.
	/// </summary>
	public static PlayerHealth _localPlayerHealth = null;	

	[SerializeField][Header("Player Health")] private float _playerMaxHealth = 100f;	
	[SerializeField] private float _bulletDemageFactor = 5f;

	[SerializeField][Header("General References")] private UILabel _playerHealthUIReference;
	[SerializeField] private UILabel _playerArmorUIReference;
	[SerializeField] private UILabel _playerHealthRestoreUIReference;

	[SerializeField][Header("Player Demage Settings")] private UISprite _bloodSprite;
	[SerializeField] private float _bloodVisibilityDecreaseDamping;
	[SerializeField] private float _bloodVisibilityFactor;

	[SerializeField][Header("Audio FX")] private AudioClip _healthKitUseSound;

	private float _currentHealth;
	private float _currentArmor;
	//health restore item points
	private int _healthRestorePoints;
	private bool _death = false;
	private bool _armorStatus = false;

	// Use this for initialization
	void Start ()
	{
		_currentHealth = _playerMaxHealth;
		_localPlayerHealth = this;
		armorStatus ();
		setInjectText ();
	}

	void Update()
	{
		//infliction color lerp
		_bloodSprite.color = Color.Lerp(_bloodSprite.color , new Color(255 , 255 , 255 , 0) , Time.deltaTime * _bloodVisibilityDecreaseDamping);
	}

	/// <summary>
	/// Armor starts at 100 only when IOStream reports armor is available; otherwise it stays 0 and
	/// all damage goes to health.
	/// </summary>
	private void armorStatus()
	{
		if (IOStream.isArmorAvailable ()) 
		{
			_playerArmorUIReference.transform.parent.gameObject.SetActive (true);
			_currentArmor = 100f;
			_armorStatus = true;
		}
	}

	/// <summary>
	/// Each hit takes _bulletDemageFactor from armor while any remains, else from health. Leftover
	/// damage is not carried over: armor 3 hit for 5 becomes 0 with health unchanged. Default 100
	/// armor absorbs 20 hits. After death the method returns at once, so GameOver runs only once.
	/// </summary>
	public void DecreaseHealth()
	{
		if (_death)
			return;

		//check player has armor
		if (_currentArmor > 0) 
		{
			_currentArmor -= _bulletDemageFactor;

			if (_currentArmor <= 0) 
			{
				_currentArmor = 0f;
			}
		} 
		else 
		{
			_currentHealth -= _bulletDemageFactor;
		}

		//add infliction damage
		_bloodSprite.color = new Color(_bloodSprite.color.r , _bloodSprite.color.g , _bloodSprite.color.b , _bloodSprite.color.a + _bloodVisibilityFactor);

		if (_currentHealth <= 0) 
		{
			_death = true;
			_currentHealth = 0;
			GameOver();
		}

		// "000" pads to three digits, so 95 shows as "095".
		_playerHealthUIReference.text = _currentHealth.ToString("000");
		_playerArmorUIReference.text = _currentArmor.ToString ("000");
	}

	private void setInjectText()
	{
		_healthRestorePoints = IOStream.getAvailableMedicKits ();
		_playerHealthRestoreUIReference.text = _healthRestorePoints.ToString ("000");
	}

	/// <summary>
	/// Consumes one kit and reloads the count from IOStream, then restores full health; nothing
	/// happens with no kits.
	/// </summary>
	public void useHealthRestoreInjection()
	{
		// if player has a health item
		if (_healthRestorePoints > 0) 
		{
			IOStream.useMedicalKit ();
			setInjectText ();
			FPSAudioManager._fpsAudioManager.playGenericSound (_healthKitUseSound , 1f);
			_currentHealth = _playerMaxHealth;
			_playerHealthUIReference.text = _currentHealth.ToString("000");
		}
	}

	private void GameOver()
	{
		Gamemanager._gameManagerInstance.OnGameDecision(GAME_STATE.LOSE);
		FPSAudioManager._fpsAudioManager.StopAll();
		EnemyAndPaths._enemyAndPaths.DisableCurrentLevelEnemies();
	}
}
