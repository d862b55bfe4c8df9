/*
 * Holds inspector references for a spell selection panel; OnEnable does nothing.
 */
using UnityEngine;

public class SelectSpell : MonoBehaviour {

	public Transform[] Buttons;
	public GameObject SelectEffect;
	public UILabel Description;
	public UILabel SpellName;
	public UISprite SpellImage;
    void OnEnable()
    {
	}
}
