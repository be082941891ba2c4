/*
 * Drives the end-of-level panel. The creating code sets the non-serialized fields right after
 * instantiation, and Start then calls UpdateValue. That method sets the title, removes the
 * next-level button when it shouldn't be offered, builds one row per parameter from a template,
 * sets the stars, and pops the background in after a short delay while the cover fades out. Each
 * button handler shows an interstitial ad, then runs the matching event if code assigned one, and
 * otherwise falls back to SceneSwitch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;

public class LevelCompleteController : MonoBehaviour {
    /// <summary>
    /// NonSerialized fields are not kept from the inspector or prefab, so code must set them after
    /// Instantiate and before Start runs.
    /// </summary>
    [System.NonSerialized]
    public int numberOfStar;
    [System.NonSerialized]
    public bool levelFinish;
    /// <summary>
    /// These events are never created here, so they stay null unless code assigns them; the buttons
    /// then use the SceneSwitch defaults.
    /// </summary>
    [System.NonSerialized]
    public UnityEvent onNextLevel;
    [System.NonSerialized]
    public UnityEvent onResetButton;
    [System.NonSerialized]
    public UnityEvent onMainMenu;
    [System.NonSerialized]
    public LevelComplete_Parameter[] parameters = new LevelComplete_Parameter[0];
    /// <summary>
    /// Defaults to a win; gameBreak sets it to false.
    /// </summary>
    [System.NonSerialized]
    public bool win = true;

    [System.NonSerialized]
    public bool useNextLevelButton = true;


    public class LevelComplete_Parameter
    {
        /// <summary>
        /// Each color string goes to UniversalFunc.parseColor together with a default parsed from a
        /// fixed hex, and name and value get separate defaults.
        /// </summary>
        public LevelComplete_Parameter(string name, string value , string nameColor = null, string valueColor = null)
        {
            this.nameColor = UniversalFunc.parseColor(nameColor, UniversalFunc.parseColor("4D4E6A"));
            this.valueColor = UniversalFunc.parseColor(valueColor, UniversalFunc.parseColor("FFBC00"));
            this.name = name;
            this.value = value;
        }
        public string name;
        public string value;
        public Color nameColor;
        public Color valueColor;
    }
	
    void Start()
    {
        GlobalFunction.showmyad();

        UpdateValue();

        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void UpdateValue () {
        
        Transform background = transform.Find("Background");
        // The panel starts collapsed to zero scale, and activePanel restores it 0.25 s later.
        background.localScale = new Vector3(0f,0f,0f);

        RectTransform coaterRect = transform.Find("Coater").GetComponent<RectTransform>();

        coaterRect.gameObject.SetActive(true);
        // The collider is resized to the cover's current rect, after the cover has been
        // reactivated just above.
        BoxCollider2D col = coaterRect.GetComponent<BoxCollider2D>();
        col.size = coaterRect.rect.size;

        Text nameText = transform.Find("Background/Top/Title/Text").GetComponent<Text>();
        Transform buttons = transform.Find("Background/Button");
        if (!win)
        {
            nameText.text = GameLanguage.getText("LF");
            // A loss always removes the next-level button.
            Destroy(buttons.Find("Next level Button").gameObject);
        }
        else
        {
            nameText.text = GameLanguage.getText("LC");
        }
        // The button is also removed after winning the map's last level, when useNextLevelButton
        // is off, or when SceneSwitch reports no next level.
        if ((win && levelFinish) || !useNextLevelButton || !SceneSwitch.isNextLevelAvailable())
        {
            Destroy(buttons.Find("Next level Button").gameObject);
        }
        Transform parameterTransform = transform.Find("Background/Parameter");

        Transform parameterTemplate = parameterTransform.GetChild(0);
        // Captured before cloning, so the list holds only the original children, including the
        // template.
        GameObject[] children = UniGOFunc.getAllChildren(parameterTransform.gameObject);

        //UPDATE
        foreach (LevelComplete_Parameter parameter in parameters)
        {
            // Each clone goes under the template's parent and is reset to unit scale below.
            Transform createParameter = UniGOFunc.Instantiate(parameterTemplate, parameterTemplate.parent);

            Text createName = createParameter.Find("Label").GetComponent<Text>();
            Text createValue = createParameter.Find("Param").GetComponent<Text>();

            createName.text = parameter.name;
            createName.color = parameter.nameColor;

            createValue.text = parameter.value;
            createValue.color = parameter.valueColor;


            createParameter.localScale = new Vector3(1f, 1f, 1f);
        }

        // Removes the originals once the template has served for every clone. Destroy is deferred
        // to the end of the frame, so only the clones remain.
        foreach (GameObject child in children)
        {
            Destroy(child);
        }

        //STAR
        LevelComplete_StarController star = transform.Find("Background/Top/Star").GetComponent<LevelComplete_StarController>();
        star.setValue(numberOfStar);

        StartCoroutine(activePanel(0.25f));
        // The cover fades to transparent over 0.3 s while the panel appears.
        iTween.FadeTo(coaterRect.gameObject, iTween.Hash("alpha", 0f , "time" , 0.3, "easeType", "easeInSine"));
    }

    IEnumerator activePanel(float time)
    {
        yield return new WaitForSeconds(time);
        Transform panel = transform.Find("Background");
        panel.localScale = new Vector3(1f, 1f, 1f);
    }
    
    public void nextLevelButton()
    {
        GlobalFunction.showIntersitialAds();

        // An assigned handler replaces the default scene change entirely.
        if(onNextLevel != null)
        {
            onNextLevel.Invoke();
            return;
        }
        SceneSwitch.loadNextLevel();
    }

    public void resetButton()
    {
        GlobalFunction.showIntersitialAds();

        if (onResetButton != null)
        {
            onResetButton.Invoke();
            return;
        }
        SceneSwitch.loadScene();
    }

    public void mainMenuButton()
    {
        GlobalFunction.showIntersitialAds();

        if (onMainMenu != null)
        {
            onMainMenu.Invoke();
            return;
        }
        SceneSwitch.loadParentScene();
    }
}
