/*
 * Decides when a level ends. Characters register through addAsSatisfyCharacter and
 * addAsFailableCharacter, and Update polls their collisionStatus each frame. If any failable
 * character has Failed while no completion count is running, gameBreak shows the result panel as a
 * loss. If every satisfy character stays Satisfy for countTime seconds, gameComplete saves stars
 * and shows the panel as a win. Both paths instantiate levelComplete under upperCanvas, fill it
 * with line and coin figures, stop the counter and destroy this object, and the gameCompleted flag
 * keeps a second result from being shown.
 */
using System;
using UnityEngine;

public class GameStateController : MonoBehaviour {

    /// <summary>
    /// Seconds that all satisfy characters must stay satisfied without a break before the level
    /// counts as won.
    /// </summary>
    public float countTime;

    private bool gameCompleted = false;

    public RectTransform upperCanvas;
    public Transform levelComplete;

    /// <summary>
    /// These start empty rather than null so the add methods can copy from them. While a list is
    /// empty, its end condition cannot trigger.
    /// </summary>
    private CharacterInterface[] satisfyCharacters = new CharacterInterface[0];
    private CharacterInterface[] failableCharacter = new CharacterInterface[0];

    public LevelCompleteCounter counter;

    /// <summary>
    /// Seconds in the current unbroken satisfied stretch; reset to 0 whenever the condition drops.
    /// </summary>
    private float currentCount = 0;

    void Start()
    {
        // Logs one analytics event per level start, naming the map and level.
        Firebase.Analytics.FirebaseAnalytics.LogEvent("playing map " + GameGlobalEnviroment.mapID + " : level " + GameGlobalEnviroment.levelID);
    }

    void Update () {
        // The currentCount == 0 check means a failure is ignored once a completion count has
        // begun, until that count resets.
        if (isAvailableForGameOver() && currentCount == 0)
        {
            gameBreak();
        }
        // This also runs on the frame gameBreak fired, because Destroy takes effect at the end of
        // the frame. gameComplete may then be called, but it returns early on gameCompleted.
        if (isAvailableForGameComplete())
        {
            currentCount += Time.deltaTime;
            // Called every frame while satisfied; the counter ignores repeat calls while it is
            // already counting.
            counter.Count();
            if (currentCount >= countTime)
            {
                gameComplete();
            }
        }
        else
        {
            counter.stopCount();
            currentCount = 0;
        } 
	}

    private void gameComplete()
    {
        if (gameCompleted)
        {
            return;
        }

        // Needs a scene object named CoinManager with a CoinController, and a LinePhysics2D in the
        // scene.
        CoinController coinController = GameObject.Find("CoinManager").GetComponent<CoinController>();

        LinePhysics2D linePhysics = FindObjectOfType<LinePhysics2D>();
        gameCompleted = true;

        int star = getCurrentStar();
        int addedCoin = coinController.addedCoin;
        int totalCoin = GamePref.getCoin();

        int lineCount = linePhysics.lineCount;

        //Pref update
        prefUpdate(star , addedCoin);

        Transform completeTransform = UniGOFunc.Instantiate(levelComplete, upperCanvas);
        LevelCompleteController complete = completeTransform.GetComponent<LevelCompleteController>();

        GameSceneList.MapInformation[] infors = GameSceneList.mapsInformation;
        GameSceneList.MapInformation currentInfor = infors[GameGlobalEnviroment.mapID];

        // True on the map's last level; after a win, the panel then drops its next-level button.
        complete.levelFinish = GameGlobalEnviroment.levelID >= currentInfor.numberOfLevel - 1;
        
        complete.numberOfStar = star;
        // The lines row passes its own value color, while the coin rows leave both colors to the
        // parameter's defaults.
        complete.parameters = new LevelCompleteController.LevelComplete_Parameter[] {
            new LevelCompleteController.LevelComplete_Parameter(GameLanguage.getText("Map1LCLinesParam"), lineCount.ToString(), null, "32B000FF"),
            new LevelCompleteController.LevelComplete_Parameter(GameLanguage.getText("Map1LCCoinParam"), addedCoin.ToString(), null, null),
            new LevelCompleteController.LevelComplete_Parameter(GameLanguage.getText("Map1LCTotalCoinParam"), totalCoin.ToString(), null, null)
        };
        counter.stopCount();
        // Destroying this object ends the Update polling.
        Destroy(gameObject);
    }

    private void prefUpdate(int starNumber , int coinNumber)
    {
        // Stored stars for this level, treated as 0 if negative.
        int current = Mathf.Max(GamePref.getStarPerLevel(GameGlobalEnviroment.mapID, GameGlobalEnviroment.levelID), 0);
        // Only improvements are stored, as a difference: stored 1 and earned 3 adds 2. An equal
        // score adds 0, and a lower one adds nothing.
        if(current <= starNumber)
        {
            GamePref.addStar(GameGlobalEnviroment.mapID, GameGlobalEnviroment.levelID, starNumber - current);
        }
    }

    public int getCurrentStar()
    {
        LinePhysics2D linePhysics = FindObjectOfType<LinePhysics2D>();
        float lineCount = linePhysics.lineCount;
        // Fewer lines earn more stars: up to 2 lines gives 3, 3–4 gives 2, 5–6 gives 1, and 7 or
        // more gives 0.
        if (lineCount <= 2)
        {
            return 3; // 3 star
        }
        else if (lineCount <= 4)
        {
            return 2; // 2 star
        }
        else if (lineCount <= 6)
        {
            return 1; // 1 star
        }

        return 0;
    }

    private void gameBreak()
    {
        if (gameCompleted)
        {
            return;
        }

        CoinController coinController = GameObject.Find("CoinManager").GetComponent<CoinController>();

        LinePhysics2D linePhysics = FindObjectOfType<LinePhysics2D>();
        gameCompleted = true;

        // A loss always shows zero stars and saves nothing to GamePref.
        int star = 0;
        int addedCoin = coinController.addedCoin;
        int totalCoin = GamePref.getCoin();

        int lineCount = linePhysics.lineCount;

        Transform completeTransform = UniGOFunc.Instantiate(levelComplete, upperCanvas);
        LevelCompleteController complete = completeTransform.GetComponent<LevelCompleteController>();
        // With win set to false, the panel shows the failure title and removes its next-level
        // button.
        complete.win = false;
        complete.numberOfStar = star;
        complete.parameters = new LevelCompleteController.LevelComplete_Parameter[] {
            new LevelCompleteController.LevelComplete_Parameter(GameLanguage.getText("Map1LCLinesParam"), lineCount.ToString(), null, "32B000FF"),
            new LevelCompleteController.LevelComplete_Parameter(GameLanguage.getText("Map1LCCoinParam"), addedCoin.ToString(), null, null),
            new LevelCompleteController.LevelComplete_Parameter(GameLanguage.getText("Map1LCTotalCoinParam"), totalCoin.ToString(), null, null)
        };

        counter.stopCount();
        Destroy(gameObject);
    }

    public bool isAvailableForGameComplete()
    {
        // With no registered satisfy characters, this check never reports a win.
        if(satisfyCharacters == null || satisfyCharacters.Length == 0)
        {
            return false;
        }
        // All must be Satisfy; the first one that isn't returns false.
        foreach (CharacterInterface character in satisfyCharacters)
        {
            // Check the collision status

            if (character.collisionStatus != CharacterInterface.CharacterStatus.Satisfy)
            {
                return false;
            }
        }
        return true;
    }

    public bool isAvailableForGameOver()
    {
        if(failableCharacter == null || failableCharacter.Length == 0)
        {
            return false;
        }
        // A single Failed character is enough.
        foreach(CharacterInterface character in failableCharacter)
        {
            // Check the collision status

            if(character.collisionStatus == CharacterInterface.CharacterStatus.Failed)
            {
                return true;
            }
        }
        return false;
    }

    public void addAsSatisfyCharacter(CharacterInterface character)
    {
        if(character == null)
        {
            return;
        }

        //Create new Array
        CharacterInterface[] newArray = new CharacterInterface[satisfyCharacters.Length + 1];
        // Copies the old entries in order and puts the new one last. There is no duplicate check,
        // so a character added twice appears twice.
        for (int i = 0; i < satisfyCharacters.Length; i++)
        {
            newArray[i] = satisfyCharacters[i];
        }

        //Add new at end
        newArray[newArray.Length - 1] = character;
        satisfyCharacters = newArray;
    }

    public void addAsFailableCharacter(CharacterInterface character)
    {
        if (character == null)
        {
            return;
        }

        //Create new Array
        CharacterInterface[] newArray = new CharacterInterface[failableCharacter.Length + 1];
        // Same growth by one as the satisfy list; a null character is skipped.
        for (int i = 0; i < failableCharacter.Length; i++)
        {
            newArray[i] = failableCharacter[i];
        }

        //Add new at end
        newArray[newArray.Length - 1] = character;
        failableCharacter = newArray;
    }

}
