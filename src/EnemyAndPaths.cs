using System.Collections;
using UnityEngine;

[System.Serializable]
public class LevelEnemies
{
    public EnemyAttributes[] _enemies;
}

/// <summary>
/// Holds every level's enemies. Only the current level's enemies are active; once alerted they
/// fire back at the player through the bullet pool.
/// </summary>
public class EnemyAndPaths : MonoBehaviour
{
    [Header("Enemies Per Level")]
    [SerializeField]
    private LevelEnemies[] _levelEnemies;

    public static EnemyAndPaths _enemyAndPaths;

    private EnemyAttributes[] currentEnemies
    {
        get
        {
            return _levelEnemies[Gamemanager._currentLevel]._enemies;
        }
    }

    public bool isLastEnemy
    {
        get
        {
            int _livingEnemies = 0;
            foreach (EnemyAttributes _enemy in currentEnemies)
            {
                if (_enemy._enemyHealth.gameObject.activeSelf)
                {
                    _livingEnemies++;
                }
            }
            return _livingEnemies == 1;
        }
    }

    private void Start()
    {
        _enemyAndPaths = this;
        for (int _level = 0; _level < _levelEnemies.Length; _level++)
        {
            foreach (EnemyAttributes _enemy in _levelEnemies[_level]._enemies)
            {
                _enemy._enemyHealth.gameObject.SetActive(_level == Gamemanager._currentLevel);
            }
        }
    }

    public void AlertEnemies()
    {
        foreach (EnemyAttributes _enemy in currentEnemies)
        {
            if (_enemy._enemyHealth.gameObject.activeSelf && !_enemy.ENEMY_ALERT)
            {
                _enemy.ENEMY_ALERT = true;
                StartCoroutine(EnemyShooting(_enemy));
            }
        }
    }

    public void DisableCurrentLevelEnemies()
    {
        foreach (EnemyAttributes _enemy in currentEnemies)
        {
            _enemy._enemyHealth.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After its awakening interval the enemy fires at the player, ENEMY_SHOOTING_INTENSITY shots
    /// a minute, for as long as it lives.
    /// </summary>
    private IEnumerator EnemyShooting(EnemyAttributes _enemy)
    {
        yield return new WaitForSeconds(_enemy.ENEMY_SHOOTING_AWAKENING_INTERVAL);
        while (_enemy._enemyHealth.gameObject.activeSelf)
        {
            GeneralPoolManager._instance.FireBullet(_enemy._enemyHealth.transform.position, PlayerHealth._localPlayerHealth.transform.position, Vector3.zero, "Player");
            yield return new WaitForSeconds(60f / _enemy.ENEMY_SHOOTING_INTENSITY);
        }
    }
}
