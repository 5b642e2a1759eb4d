/*
 * Sets the player's base speed from the level's position after the first level and from the global
 * difficulty; PlayerMove reads it through Speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerSpeed : MonoBehaviour {
    #region LevelsAndDifficult
    int firstLevelBuildIndex = 8;//build index of the first level, where speed calculation starts
    int currentBuild;
    int currentDifficult;
    #endregion
    public Vector2 minMaxSpeed = new Vector2(11, 13);//max and min speed of player

    public int levelWithMaxSpeed = 10;
    public float difficultIncrements = 0.2f;

    float _speed;
    public float Speed
    {
        get { return _speed; }
    }
    void Awake()
    {
        currentBuild = LevelsList.Instance.GetSceneID(SceneManager.GetActiveScene().buildIndex);
        currentBuild -= firstLevelBuildIndex;
        currentDifficult = GlobalPrefs.Instance.GlobalDifficult;

        SetSpeed();
    }
    /// <summary>
    /// Speed is the minimum plus (max − min) / levelWithMaxSpeed for each level past the first,
    /// plus difficultIncrements for each difficulty step above 1, and only the maximum is clamped.
    /// With 11 to 13 over 10 levels, each level adds 0.2, so level 3 at difficulty 3 gives 11.6 +
    /// 0.4 = 12.0.
    /// </summary>
    void SetSpeed()
    {
        float levelSpeedBonus = Mathf.Abs(minMaxSpeed.x - minMaxSpeed.y);
        levelSpeedBonus /= levelWithMaxSpeed;
        levelSpeedBonus *= currentBuild;
        _speed = minMaxSpeed.x;
        _speed += levelSpeedBonus;
        _speed += (currentDifficult-1) * difficultIncrements;//for difficult
        if(_speed > minMaxSpeed.y)
        {
            _speed = minMaxSpeed.y;
        }

    }
    void Update()
    {
        currentBuild = LevelsList.Instance.GetSceneID(SceneManager.GetActiveScene().buildIndex);
    }
}
