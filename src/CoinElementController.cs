using UnityEngine;

/// <summary>
/// Coin pickup that uses the shared pickup behaviour unchanged.
/// </summary>
public class CoinElementController : CoinElementInterface {

	// Use this for initialization
	void Start () {
		base.Start();
	}
}
