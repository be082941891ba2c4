/*
 * Builds, at Start, a horizontally scrolling set of pages of level buttons for user-made levels.
 * It uses the template children "Level" and "LevelPlus" under Levels/LevelLayout. There is one
 * slot per saved level plus one extra, and the extra slot becomes the plus button that opens the
 * editor for the next ID. Side spacers are sized so a single page can sit centred. The content is
 * centred on the page holding the last played level whenever that page's dimensions change. The
 * page arrows are hidden when everything fits on one page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UMLevelsPanelController : MonoBehaviour {
    ScrollRect scrollRect;
    Transform lastPlayLevel;

    /// <summary>
    /// How many level slots each page holds.
    /// </summary>
    public int itemPerLayout = 10;

    void Start() {
        scrollRect = GetComponent<ScrollRect>();

        RectTransform rectTransform = GetComponent<RectTransform>();

        int lastPlayLevelInt = UMPref.getLastPlayLevel();
        int numberOfLevel = UMPref.numberOfLevel();

        RectTransform Levels = transform.Find("Levels").GetComponent<RectTransform>();
        RectTransform LevelLayout = Levels.transform.Find("LevelLayout").GetComponent<RectTransform>();
        RectTransform Level = LevelLayout.GetChild(0).GetComponent<RectTransform>();
        RectTransform LevelPlus = LevelLayout.GetChild(1).GetComponent<RectTransform>();

        // Both templates are taken out of LevelLayout before it is cloned, so the page copies are
        // empty. The plus button is parked on the Canvas so it survives the Destroy of LevelLayout
        // below.
        LevelPlus.SetParent(rectTransform.GetComponentInParent<Canvas>().transform);
        Level.SetParent(null);

        // Page width scales the template width against a 1280 reference by the panel width. For
        // example, 1024 / 1280 = 0.8, and 0.8 × an 800 panel gives 640.
        float ratio = LevelLayout.rect.width/1280;
        float levelWidth = ratio * rectTransform.rect.width;

        RectTransform[] levels = generateChildOfChild(Level, LevelLayout, Levels, levelWidth, numberOfLevel+1, itemPerLayout);

        for (int i=0;i<levels.Length; i++) {
            levels[i].name = "Level " + (i + 1);
            Button button = levels[i].Find("Button").GetComponent<Button>();
            // A per-iteration copy so each listener opens its own 0-based ID; the label shows the
            // 1-based number.
            int levelID = i;
            button.onClick.AddListener(() => {
                openLevel(levelID);
            });
            levels[i].Find("Button/Text").GetComponent<Text>().text = (i + 1)+"";
        }

        Destroy(LevelLayout.gameObject);
        Destroy(Level.gameObject);

        // The plus button takes the last slot's parent and sibling index, and the slot is
        // destroyed. With 3 levels, slots 0 to 3 are made, slot 3 becomes the plus button, and it
        // opens the editor for ID 3.
        LevelPlus.SetParent(levels[levels.Length - 1].parent);
        LevelPlus.SetSiblingIndex(levels[levels.Length - 1].GetSiblingIndex());
        Destroy(levels[levels.Length - 1].gameObject);
        levels[levels.Length - 1] = LevelPlus;

        LevelPlus.GetComponentInChildren<Button>().onClick.AddListener(() => {
            addLevel(numberOfLevel);
        });

        // Half of what is left after one page and two spacings. For example, (800 − 640 − 2 × 10)
        // / 2 = 70.
        float clampWidth = (rectTransform.rect.width - levelWidth -
            2 * scrollRect.content.GetComponent<HorizontalLayoutGroup>().spacing)/ 2;
        RectTransform clampRight = Levels.transform.Find("ClampRight").GetComponent<RectTransform>();
        RectTransform clampLeft = Levels.transform.Find("ClampLeft").GetComponent<RectTransform>();

        clampRight.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, clampWidth);
        clampLeft.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, clampWidth);

        // Used as an index into the slots. loadEditor stores numberOfLevel as the last played
        // level, so after editing a new level this is the plus button.
        lastPlayLevel = levels[lastPlayLevelInt];
        lastPlayLevel.gameObject.AddComponent<ContentDimensionChangeCallBack>().onChange.AddListener(() => {
            levelPositionChange();
        });

        // For example, 9 levels with 10 per page make 10 slots, which fit on one page, so the
        // arrows are hidden.
        if (numberOfLevel + 1 <= itemPerLayout) {
            Transform ButtonTransform = transform.Find("Button");
            ButtonTransform.Find("Left").gameObject.SetActive(false);
            ButtonTransform.Find("Right").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Moves the content in world space by the x gap between the panel centre and the centre of the
    /// page that holds the last played level.
    /// </summary>
    void levelPositionChange() {
        Vector2 panelMidPosition = getMidPosition(scrollRect.transform.GetComponent<RectTransform>());
        Vector2 lastPlayLevelMidPosition = getMidPosition(lastPlayLevel.parent.GetComponent<RectTransform>());
        scrollRect.content.Translate(new Vector3(panelMidPosition.x - lastPlayLevelMidPosition.x,0,0));
    }

    /// <summary>
    /// The rect's centre in local space, converted to a world point.
    /// </summary>
    Vector2 getMidPosition(RectTransform transform) {
        return transform.TransformPoint(transform.rect.min +
                    (transform.rect.max - transform.rect.min) / 2);
    }

    /// <summary>
    /// Clones the layout as a page under parent and fills pages with prefab copies, opening a new
    /// page after every numberPerLayout items. Returns the copies in order.
    /// </summary>
    RectTransform[] generateChildOfChild(
            RectTransform prefab, RectTransform layout, RectTransform parent, float layoutWidth,
            int length, int numberPerLayout) {
        int siblingIndex = layout.GetSiblingIndex();
        RectTransform currentParent = UniGOFunc.Instantiate(layout, parent);
        // Placed at childCount − siblingIndex − 2. When the template has one sibling before it and
        // one after it, this puts each new page just before the template, so the pages stay in
        // order.
        currentParent.SetSiblingIndex(layout.parent.childCount - siblingIndex - 2);
        currentParent.name = "LevelLayout0";
        currentParent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, layoutWidth);

        RectTransform[] levels = new RectTransform[length];
        for (int i = 0; i < length; i++) {
            levels[i] = UniGOFunc.Instantiate(prefab, currentParent);
            levels[i].name = "Level " + i;
            // With 10 per page, new pages open after i = 9 and i = 19. A length of 21 gives 3
            // pages, and a length of 20 gives 2 pages with no empty third page.
            if (i % numberPerLayout == numberPerLayout - 1 && i != length - 1) {
                currentParent = UniGOFunc.Instantiate(layout, parent);
                currentParent.SetSiblingIndex(layout.parent.childCount - siblingIndex - 2);
                // After i = 9 this gives "LevelLayout 2"; the first page is named "LevelLayout0".
                currentParent.name = "LevelLayout " + (((i+1) / numberPerLayout) + 1);
                currentParent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, layoutWidth);
            }
            levels[i].localScale = new Vector2(1, 1);
        }
        return levels;
    }

    public void openLevel(int levelID) {
        UMSceneSwitch.loadLevel(levelID, true);
    }

    public void addLevel(int newLevelID) {
        UMSceneSwitch.loadEditor(newLevelID);
    }
}
