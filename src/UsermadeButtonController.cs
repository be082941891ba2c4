/*
 * Removes its own object unless GameGlobalEnviroment.mapID equals mapID.
 */
using UnityEngine;

public class UsermadeButtonController : MonoBehaviour {
    public int mapID;
    void Awake() {
        if (GameGlobalEnviroment.mapID != mapID) {
            Destroy(gameObject);
            return;
        }
        
    }
}
