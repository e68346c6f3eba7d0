using UnityEngine;

/// <summary>
/// A gem left by an opened block; picking it up pays its value in coins.
/// </summary>
public class Gem : MonoBehaviour {

	public int value;

	public void pickUpGem () {
		GameControll.instance.coinsCount += value;
		GameControll.instance.soundControll.playCoinSound(value);
		Destroy(gameObject);
	}
}
