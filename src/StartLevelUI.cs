/*
 * Drives the level-select panel. On Awake it builds one progress record per level build index for
 * each of the three difficulties, and all records of a difficulty share that difficulty's star,
 * background, difficulty and lock images. When EventManager raises onChangeSceneIndex with a build
 * index, ChangeState repaints each difficulty's shared images from the matching record. The hard
 * and insane lock results are then passed on through EventManager.OnLockedButtons. Progress is
 * read only when the records are built, so saves made later show only after the component is
 * created again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartLevelUI : MonoBehaviour
{
	#region Public fields

	[Header ("Sprites")]
	public Sprite starOn;
    public Sprite normalDifSprite;
    public Sprite hardDifSprite;
    public Sprite insaneDifSprite;
    public Sprite noneDifSprite;
	
	[Header ("Normal")]
	public Image normalStar1;
	public Image normalStar2;
	public Image normalStar3;
	public Image normalStarBG;
    public Image normalDifficult;

    [Header ("Hard")]
    public Image hardStar1;
    public Image hardStar2;
    public Image hardStar3;
    public Image hardStarBG;
    public Image hardlocked;
    public Image hardDifficult;

    [Header ("Insane")]
    public Image insaneStar1;
    public Image insaneStar2;
    public Image insaneStar3;
    public Image insaneStarBG;
    public Image insanelocked;
    public Image insaneDifficult;
	
    /// <summary>
    /// Hold the last ChangeState result for hard and insane: true when the chosen level's record
    /// for that difficulty is Locked.
    /// </summary>
    public bool h_Locked;
    public bool i_Locked;
    #endregion
	
	#region Private fields
	
	/// <summary>
	/// Entry i describes the level at build index PlayerInfo.firstLevelBuildIndex + i.
	/// </summary>
	private LevelInfoProgress[] normalLevelsInfo;
    private LevelInfoProgress[] hardLevelsInfo;
    private LevelInfoProgress[] insaneLevelsInfo;
	/// <summary>
	/// These colours and starOff are taken in Awake from the images as authored in the scene, so
	/// the scene's initial sprite and colours define the empty-star, unplayed and normal looks.
	/// </summary>
	private Color notPlayedColor;
    private Color normalColor;
    private int totalLevelCount;
	private Sprite starOff;
	/// <summary>
	/// Number of leading records CheckIfAllFinished inspects; it does not follow totalLevelCount.
	/// </summary>
	private int gameLength = 10;
	
	#endregion
	
    #region MonoBehaviour

    /// <summary>
    /// Unity runs Awake before OnEnable, so the arrays exist before the first event arrives;
    /// unsubscribing in OnDisable keeps a disabled panel from being repainted.
    /// </summary>
    private void OnEnable ()
    {
        EventManager.onChangeSceneIndex += OnLevelWasChosen;
    }

    private void OnDisable ()
    {
        EventManager.onChangeSceneIndex -= OnLevelWasChosen;
    }

    private void OnLevelWasChosen (int buildIndexNumber)
    {
	    // Normal is repainted without keeping the result, since only hard and insane have lock
	    // images and lock flags.
	    ChangeState(normalLevelsInfo, buildIndexNumber);
        h_Locked = ChangeState(hardLevelsInfo, buildIndexNumber);
        i_Locked = ChangeState(insaneLevelsInfo, buildIndexNumber);
        EventManager.OnLockedButtons(h_Locked, i_Locked);
    }
	
	private void Awake ()
	{
		
		starOff = normalStar1.sprite;
		
        notPlayedColor = normalDifficult.color;
        normalColor = hardStar1.color;

        // Example: 12 scenes in build settings with the first level at build index 2 gives 10
        // levels, build indices 2 to 11.
        totalLevelCount = SceneManager.sceneCountInBuildSettings;
		
        totalLevelCount -= PlayerInfo.firstLevelBuildIndex;

        normalLevelsInfo = new LevelInfoProgress[totalLevelCount];
        hardLevelsInfo = new LevelInfoProgress[totalLevelCount];
        insaneLevelsInfo = new LevelInfoProgress[totalLevelCount];

        // Normal uses the overload without a lock image, so its records keep Locked null, which
        // ChangeState checks for.
        MakeObjects (1, normalLevelsInfo, normalStar1, normalStar2, normalStar3, normalStarBG, normalDifficult);
        MakeObjects (2, hardLevelsInfo, hardStar1, hardStar2, hardStar3, hardStarBG, hardDifficult, hardlocked);
        MakeObjects (3, insaneLevelsInfo, insaneStar1, insaneStar2, insaneStar3, insaneStarBG, insaneDifficult, insanelocked);
	}
	
	#endregion
	
	#region Helpers
	
	/// <summary>
	/// Repaints the shared images from the record whose levelCount equals the build index. Returns
	/// true only if a matching record is Locked; when nothing matches, for example an index below
	/// the first level, nothing changes and it returns false.
	/// </summary>
	private bool ChangeState (LevelInfoProgress[] levelInfoProgress, int buildIndexNumber)
	{
        bool retValue = false;
		for (int i = 0; i < totalLevelCount; i++)
		{
			if (levelInfoProgress[i].levelCount == buildIndexNumber)
			{
                // The shared images may still show the previous level's look, so colour, star
                // visibility and lock are first reset to the unlocked default and the state branch
                // below overrides what it needs.
                levelInfoProgress[i].difficultyImage.color = normalColor;
				levelInfoProgress[i].star1.enabled = true;
				levelInfoProgress[i].star2.enabled = true;
				levelInfoProgress[i].star3.enabled = true;
				levelInfoProgress[i].starBG.enabled = true;
				
                // Locked level
                if (levelInfoProgress[i].Locked != null)
                {
                    levelInfoProgress[i].Locked.enabled = false;
                    
                }

                // 1, 2 and 3 choose the normal, hard and insane sprite; NotFinished and Locked
                // below replace it with noneDifSprite.
                switch (levelInfoProgress[i].difficult)
                {
                    case 1: levelInfoProgress[i].difficultyImage.sprite = normalDifSprite; break;
                    case 2: levelInfoProgress[i].difficultyImage.sprite = hardDifSprite; break;
                    case 3: levelInfoProgress[i].difficultyImage.sprite = insaneDifSprite; break;
                }
				
				switch (levelInfoProgress[i].state)
				{
					case LevelInfoProgress.State.NoStar : 
						levelInfoProgress[i].star1.sprite = starOff;
						levelInfoProgress[i].star2.sprite = starOff;
						levelInfoProgress[i].star3.sprite = starOff;
				        break;
					case LevelInfoProgress.State.OneStar :
						levelInfoProgress[i].star1.sprite = starOn;
						levelInfoProgress[i].star2.sprite = starOff;
						levelInfoProgress[i].star3.sprite = starOff;
				        break;
					case LevelInfoProgress.State.TwoStars: 
						levelInfoProgress[i].star1.sprite = starOn;
						levelInfoProgress[i].star2.sprite = starOn;
						levelInfoProgress[i].star3.sprite = starOff;
				        break;
					case LevelInfoProgress.State.ThreeStars: 
						levelInfoProgress[i].star1.sprite = starOn;
						levelInfoProgress[i].star2.sprite = starOn;
						levelInfoProgress[i].star3.sprite = starOn;
				        break;
					// An unfinished level keeps its stars visible but empty and shows the unplayed
					// colour and marker.
					case LevelInfoProgress.State.NotFinished: 
						levelInfoProgress[i].star1.sprite = starOff;
						levelInfoProgress[i].star2.sprite = starOff;
						levelInfoProgress[i].star3.sprite = starOff;
                        levelInfoProgress[i].difficultyImage.color = notPlayedColor;
                        levelInfoProgress[i].difficultyImage.sprite = noneDifSprite;
				        break;

                    // Locked hides the whole star row and shows the lock image instead; the true
                    // result feeds h_Locked or i_Locked.
                    case LevelInfoProgress.State.Locked:
                        levelInfoProgress[i].difficultyImage.color = notPlayedColor;
                        levelInfoProgress[i].star1.enabled = false;
                        levelInfoProgress[i].star2.enabled = false;
                        levelInfoProgress[i].star3.enabled = false;
                        levelInfoProgress[i].starBG.enabled = false;
                        if (levelInfoProgress[i].Locked != null)
                        {
                            levelInfoProgress[i].Locked.enabled = true;
                        }
                        retValue = true;
                        levelInfoProgress[i].difficultyImage.sprite = noneDifSprite;
				        break;
					// Reached only for a value outside the six named states: the stars are hidden
					// as for Locked, but the lock stays hidden and the colour stays normal.
					default:
						levelInfoProgress[i].star1.enabled = false;
						levelInfoProgress[i].star2.enabled = false;
						levelInfoProgress[i].star3.enabled = false;
						levelInfoProgress[i].starBG.enabled = false;
                        levelInfoProgress[i].difficultyImage.sprite = noneDifSprite;
						break;
				}
			}
		}
        return retValue;
	}
	
	/// <summary>
	/// True only when each of the first gameLength records is finished; stops at the first
	/// unfinished one. Example: records 0 to 3 finished and 4 not gives false after five checks.
	/// </summary>
	private bool CheckIfAllFinished (LevelInfoProgress[] levelprogress)
	{
		bool isFinish = true;
		
		for (int i = 0; i < gameLength; i++)
		{
			isFinish = levelprogress[i].levelFinished;
			if (!isFinish)
			{
				break;
			}
		}
		
		return isFinish;
	}

    /// <summary>
    /// Every record gets the same Image references, so the array holds data per level while the
    /// images form one display per difficulty.
    /// </summary>
    private void MakeObjects (int difficult, LevelInfoProgress[] levelsArray, Image star1, Image star2, Image star3, Image starBG, Image difficultyImage, Image locked)
    {
        int buildIndex = PlayerInfo.firstLevelBuildIndex;

        for (int i = 0; i < totalLevelCount; i++)
        {
            // The constructor reads saved progress for this build index and difficulty, so this
            // loop does all the saved-data reads for the difficulty.
            LevelInfoProgress levelInfo = new LevelInfoProgress (buildIndex, difficult);
				
			levelInfo.star1 = star1;
			levelInfo.star2 = star2;
			levelInfo.star3 = star3;
			levelInfo.starBG = starBG;
            levelInfo.Locked = locked;
            
            // levelCount holds the build index that ChangeState compares with incoming event
            // values.
            levelInfo.levelCount = buildIndex;
            levelInfo.difficultyImage = difficultyImage;
            levelInfo.difficult = difficult;
				
            levelsArray[i] = levelInfo;

            buildIndex++;
        }
    }

    /// <summary>
    /// Same as the overload above but leaves Locked null; used for normal difficulty.
    /// </summary>
    private void MakeObjects (int difficult, LevelInfoProgress[] levelsArray, Image star1, Image star2, Image star3, Image starBG, Image difficultyImage)
    {
        int buildIndex = PlayerInfo.firstLevelBuildIndex;

        for (int i = 0; i < totalLevelCount; i++)
        {
            LevelInfoProgress levelInfo = new LevelInfoProgress (buildIndex, difficult);

            levelInfo.star1 = star1;
            levelInfo.star2 = star2;
            levelInfo.star3 = star3;
            levelInfo.starBG = starBG;
           
            levelInfo.levelCount = buildIndex;
            levelInfo.difficultyImage = difficultyImage;
            levelInfo.difficult = difficult;

            levelsArray[i] = levelInfo;

            buildIndex++;
        }
    }
	
	#endregion
}
