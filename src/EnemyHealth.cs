using UnityEngine;

/// <summary>
/// Takes the shots that reach the enemy's Head and Body colliders: a head shot, or any shot on
/// the level's last enemy (the kill cam's), kills. A dead enemy goes inactive; the last one wins.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    [SerializeField]
    [Header("Enemy Health")]
    private float _enemyHealth = 100f;

    public void MessageReceiver(ShotDemage _localShot)
    {
        if (_localShot._shotHitPart == RAG_DOLL_BODY_PARTS.HEAD || EnemyAndPaths._enemyAndPaths.isLastEnemy)
        {
            _enemyHealth = 0f;
        }
        else
        {
            _enemyHealth -= _localShot._bulletDemage;
        }

        if (_enemyHealth <= 0f)
        {
            OnDeath();
        }
    }

    private void OnDeath()
    {
        bool _lastEnemy = EnemyAndPaths._enemyAndPaths.isLastEnemy;
        gameObject.SetActive(false);
        if (_lastEnemy)
        {
            Gamemanager._gameManagerInstance.OnGameDecision(GAME_STATE.WIN);
        }
    }
}
