/*
 * Holds references to a gem slot's background and gem sprites.
 */
using UnityEngine;

public class GemSlot : MonoBehaviour {
	
	public UISprite bgImg;
	public UISprite GemImg;
}
