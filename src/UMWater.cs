/*
 * Links a Toggle to the water object and keeps the water active state in line with the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class UMWater : MonoBehaviour {
    public Transform water;
    Toggle toggle;

    public void setButtonValue(bool isOn) {
        // On the first call the water is set directly, because assigning isOn its current value
        // does not raise onValueChanged.
        if (toggle == null) {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(onValueChanged);
            water.gameObject.SetActive(isOn);
        }
        toggle.isOn = isOn;
    }

    void onValueChanged(bool value) {
        water.gameObject.SetActive(value);
    }
}
