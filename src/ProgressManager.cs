/*
 * Collects run statistics from EventManager events into private fields. OnDestroy then adds them
 * to three stores and saves each one: globalPrefs, levelPrefs keyed by the build index, and
 * currentLevelPrefs keyed by the build index plus the global difficulty. Awake must run first to
 * find the level end and load those stores. Record distances are whole percentages of the level
 * end's x position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProgressManager : MonoBehaviour
{
    private int currentLevel;
    private Transform levelEnd;
    GlobalPrefs globalPrefs;
    LevelPrefs levelPrefs;
    LevelPrefs currentLevelPrefs;
    LockedLevels lockedLevels;
    /// <summary>
    /// A flag rather than a count, so a run adds at most one death.
    /// </summary>
    private bool _deaths;
    private int _jumps;
    private bool _levelCompleted;
    private float _totalDistance;
    private int _coins;
    private int _globalDifficult;
    private bool _audioMaster;
    private bool _fin;
    private int _stars;
    private int _recordDistance;
    private float _recordPosition;
    private bool _record;
    private int _difficulty;
    private int levelWasFinished;
    private bool _hard;
    private bool _insane;
    private void OnEnable()
    {
        EventManager.onPlayerDeath += OnDeath;
        EventManager.onPlayerJump += OnJump;
        EventManager.onPlayerWin += OnWin;
        EventManager.onPickUpStar += OnPickUpStar;
        EventManager.onCoinCollected += OnCoinCollected;
        
		EventManager.onAudioMaster += AudioMaster;

	}
	void OnDisable()
	{
        EventManager.onPlayerDeath -= OnDeath;
        EventManager.onPlayerJump -= OnJump;
        EventManager.onPlayerWin -= OnWin;
        EventManager.onPickUpStar -= OnPickUpStar;
        EventManager.onCoinCollected -= OnCoinCollected;

        EventManager.onAudioMaster -= AudioMaster;
	}
    void Awake()
    {

        GameObject finObject = GameObject.FindWithTag("LevelEndPoint");
        // Creates an empty object when none is tagged, so levelEnd is never null.
        levelEnd = finObject != null ? finObject.transform : new GameObject("LevelEndPoint").transform;
        currentLevel = SceneManager.GetActiveScene().buildIndex;
        lockedLevels = LockedLevels.Instance;
        globalPrefs = GlobalPrefs.Instance;
        _globalDifficult = globalPrefs.GlobalDifficult;
        levelPrefs = new LevelPrefs(currentLevel);
        // Each stat goes to both level stores: one for the level overall, one for the level at the
        // current difficulty.
        currentLevelPrefs = new LevelPrefs(currentLevel, _globalDifficult);
        _recordDistance = currentLevelPrefs.RecordDistance;
        _difficulty = levelPrefs.levelDif;
        // Captured before play, so OnWin can tell whether this level was already completed at this
        // difficulty.
        levelWasFinished = currentLevelPrefs.LevelCompleted;
        _audioMaster = globalPrefs.AudioMaster;
        _hard = levelPrefs.hard;
        _insane = levelPrefs.insane;
    }
    void OnDestroy()
    {
        // Each destroyed instance counts as one attempt in all three stores.
        globalPrefs.Attempt++; levelPrefs.Attempt++; currentLevelPrefs.Attempt++;
        if (_deaths)
        {
            globalPrefs.Deaths++; levelPrefs.Deaths++; currentLevelPrefs.Deaths++;
        }
        float time = Time.timeSinceLevelLoad;
        globalPrefs.GameTime += time; levelPrefs.GameTime += time; currentLevelPrefs.GameTime += time;
        globalPrefs.Jumps += _jumps; levelPrefs.Jumps += _jumps; currentLevelPrefs.Jumps += _jumps;
        if (_levelCompleted)
        {
            globalPrefs.LevelCompleted++; levelPrefs.LevelCompleted++; currentLevelPrefs.LevelCompleted++;
        }
        if (_levelCompleted)
        {
            // Stars are kept only on completion and only when they beat the stored best.
            if (_stars > currentLevelPrefs.Stars)
                currentLevelPrefs.Stars = _stars;
            if (_stars > levelPrefs.Stars)
                levelPrefs.Stars = _stars;
        }
        globalPrefs.TotalDistance += _totalDistance; levelPrefs.TotalDistance += _totalDistance; currentLevelPrefs.TotalDistance += _totalDistance;
        // Coins are totalled only globally.
        globalPrefs.Coins += _coins;
        if (_record)
        {
            // The difficulty store is overwritten whenever _record is set; the general level store
            // is only raised.
            currentLevelPrefs.RecordDistance = _recordDistance;
            currentLevelPrefs.RecordPosition = _recordPosition;
            if (_recordDistance > levelPrefs.RecordDistance)
            {
                levelPrefs.RecordDistance = _recordDistance;
                levelPrefs.RecordPosition = _recordPosition;
            }
        }
        levelPrefs.levelDif = _difficulty;
        // hard and insane only ever change from false to true.
        if (!levelPrefs.hard && _hard)
        {
            levelPrefs.hard = _hard;
            currentLevelPrefs.hard = _hard;
        }
        if (!levelPrefs.insane && _insane)
        {
            levelPrefs.insane = _insane;
            currentLevelPrefs.insane = _insane;
        }
        // Saves after all updates so each store is written once.
        globalPrefs.Save(); levelPrefs.Save(); currentLevelPrefs.Save();
        lockedLevels.Save();
    }

    void OnDeath(int deathNumber)
    {
        // A deathNumber of 0 neither counts as a death nor updates the record.
        _deaths = deathNumber != 0;
        _totalDistance = PlayerInfo.position.x;
        RecordDistance(deathNumber);
    }
    void OnJump(bool repeated)
    {
        _jumps++;
    }
    void OnWin(OnWin onWin)
    {
        int dif = onWin.difficutly;
        _levelCompleted = true;
        _totalDistance = PlayerInfo.position.x;
        _record = true;
        // A win always counts as a 100 percent record.
        _recordDistance = 100;
        // The stored difficulty is only raised, never lowered.
        if (_difficulty < _globalDifficult)
            _difficulty = _globalDifficult;

        // Unlocks the next level only on the first completion at global difficulty 1.
        if (levelWasFinished == 0 && _globalDifficult == 1)
        {
            lockedLevels.UnlockLevel();
        }

        // Three stars at difficutly 1 unlock hard and at 2 unlock insane; the flags start from
        // saved prefs, so each unlock event fires once per level.
        switch (dif)
        {
            case 1:
                if (_stars == 3 && !_hard)
                {
                    _hard = true;
                    EventManager.OnHardUnlocked();
                }
                break;
            case 2:
                if (_stars == 3 && !_insane)
                {
                    _insane = true;
                    EventManager.OnInsaneUnlocked();
                }
                break;
            default:
                
                break;
        }
    }
    void OnPickUpStar(Vector3 pos)
    {
        _stars++;
    }
    void OnCoinCollected()
    {
        _coins++;
    }

	void AudioMaster(bool isPlaying)
	{
		if(isPlaying)
			_audioMaster = true;
		else
			_audioMaster = false;
	}
    void MusicOnOff()
    {

    }
    void SoundsOnOff()
    {
    }

    void RecordDistance(int number)
    {
        if (number != 0)
        {
            // With the level end at x 200, onePercent is 2, so a player at x 150 gives 75; at x
            // 210 it gives 105, which is capped to 100.
            float fullDistance = levelEnd.position.x;
            float onePercent = fullDistance * 0.01f;
            float percentDistance = PlayerInfo.position.x / onePercent;
            int result = (int)Mathf.Round(percentDistance);
            // Only a better result than the stored or current record sets _record.
            if (result > _recordDistance)
            {
                _recordDistance = result;
                if (result > 100)
                    _recordDistance = 100;
                _record = true;
                _recordPosition = PlayerInfo.position.x;

            }
        }
    }
}
