/*
 * Persists settings and progress as JSON strings in PlayerPrefs. Prefs holds the shared counters
 * and does the JSON round trip under a key that each subclass supplies. LevelPrefs keys its data
 * by level and difficulty, GlobalPrefs is a lazily created single instance for app-wide settings,
 * and AchPrefs repeats the same load and save logic for per-difficulty flag arrays. Each
 * constructor sets whatever the key depends on before it calls Load, and FromJsonOverwrite
 * replaces only the fields present in the stored JSON, so field defaults survive when nothing has
 * been saved yet.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;


internal abstract class Prefs
{
    public int Attempt;
    public int Deaths;
    public float GameTime;
    public int Jumps;
    public int LevelCompleted;
    public float TotalDistance;
    public abstract string Key { get; }

    protected Prefs()
    {
        
    }

    protected void Load()
    {
        // The "{}" fallback makes a missing key an empty overwrite, which leaves the initializer
        // values in place.
        var value = PlayerPrefs.GetString(Key, "{}");
        JsonUtility.FromJsonOverwrite(value, this);
    }

    public virtual void Save()
    {
        var value = JsonUtility.ToJson(this);
        PlayerPrefs.SetString(Key, value);
        // Writes to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    public void PrintKey()
    {
        Debug.Log(Key);
    }



}


internal sealed class LevelPrefs : Prefs
{
    /// <summary>
    /// Example: level 3 on difficulty 2 is stored under "Level.3.2".
    /// </summary>
    public override string Key => string.Format("Level.{0}.{1}", Level, Difficulty);

    public int RecordDistance;
    public float RecordPosition;
    public int Stars;
    public int levelDif;
    public bool hard, insane;
    public readonly int Level;
    public readonly int Difficulty;

    public LevelPrefs(int level)
    {
        Level = level;
        Difficulty = 5;
        Load();
    }
    public LevelPrefs(int level, int difficulty)
    {
        Level = level;
        Difficulty = difficulty;
        Load();
    }
    
    /// <summary>
    /// Shares the "Level.{n}" prefix with Key but omits the difficulty, and holds an int rather
    /// than JSON.
    /// </summary>
    public static string LevelKey(int level)
    {
        return string.Format("Level.{0}", level);
    }
    
    public static int GetCurrentDifficulty(int level)
    {
        // Returns 1 for a level that was never saved.
        return PlayerPrefs.GetInt(LevelKey(level), 1);
    }

    public override void Save()
    {
        // Records this difficulty as the level's current one, so after LevelPrefs(3, 2).Save(),
        // GetCurrentDifficulty(3) returns 2.
        PlayerPrefs.SetInt(LevelKey(Level), Difficulty);
        base.Save();
    }
}

internal sealed class GlobalPrefs : Prefs
{
    private static GlobalPrefs instance;
    public bool AudioMaster = true;
    public int Coins;
    public bool MusicEnabled = true;
    public bool SoundsEnabled = true;
    public bool Vibration = true;
    public bool PlayTutorial = true;
    public bool ConnectedPlay = true;
    public int GlobalDifficult = 1;
    public int NormalDone;
    public int HardDone;
    public bool RecOn;
    public int Launch;
    public bool Greenlight;
    public string Uroven = "baba";
    public string Unlock = "xse";
    public string Bonus = "gxd";
    public float Version = 1.07f;

    private GlobalPrefs()
    {
        Load();
    }

    public static GlobalPrefs Instance
    {
        get
        {

            // Created and loaded on first access; every later access returns the same object, so
            // changes are shared until Save persists them.
            instance = instance ?? new GlobalPrefs();
            return instance;
        }
    }

    public override string Key
    {
        get { return "GlobalPrefs"; }
    }
}

internal sealed class AchPrefs
{
    public string Key => string.Format("Ach.{0}", Difficulty);
    public bool[] allLevels, allStars;

    public readonly int Difficulty;
    
    public AchPrefs(int difficulty)
    {
        // The arrays are allocated before Load, so with no stored data both still exist and every
        // entry is false.
        allLevels = new bool[0x13];
        allStars = new bool[0x13];
        Difficulty = difficulty;
        Load();
    }
    
    public void Load()
    {
        var value = PlayerPrefs.GetString(Key, "{}");
        JsonUtility.FromJsonOverwrite(value, this);
    }

    public void Save()
    {
        var value = JsonUtility.ToJson(this);
        PlayerPrefs.SetString(Key, value);
        PlayerPrefs.Save();
    }
}
