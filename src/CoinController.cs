/*
 * Shows the player's coin total in its first child Text and animates it toward the stored value on
 * request. Start reads GamePref.getCoin and attaches a TextValueCountTo to the first child Text
 * found for the count-up. addCoin only adds to the per-level addedCoin tally and refreshes the
 * display, whose target comes from GamePref rather than from addedCoin.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinController : MonoBehaviour {

    private Text textNumber;

    [HideInInspector]
    public int currentCoin;
    [HideInInspector]
    public int addedCoin;

    private TextValueCountTo valueCount;

    private ShopCoinController shopCoin;

    void Start () {
        currentCoin = GamePref.getCoin();
        textNumber = transform.GetChild(0).GetComponent<Text>();
        textNumber.text = currentCoin.ToString();
        valueCount = GetComponentInChildren<Text>().gameObject.AddComponent<TextValueCountTo>();
    }

    public void addCoin(int addValue, float updateUIDelay = 0f)
    {
        addedCoin += addValue;
        updateUI(updateUIDelay);
    }

    public void updateUI(float delay = 0f , float duration = 0.6f)
    {
        if(valueCount != null)
        {
            valueCount.newValueTo(GamePref.getCoin(), duration , delay);
        }
    }

    public void showShopCoin()
    {
        // The shop panel is instantiated under the upper canvas on first use and reused
        // afterwards.
        if(shopCoin == null)
        {
            shopCoin = UniGOFunc.Instantiate(Resources.Load("ShopCoins", typeof(Transform)) as Transform, UniGOFunc.uppderCanvas().transform).GetComponent<ShopCoinController>();
        }
        shopCoin.show();
    }

}
