/*
 * Copies the text asset's contents into the sibling VectorText's displayText once, at start.
 */
using UnityEngine;

public class TextSetter : MonoBehaviour {
	public TextAsset textAsset;
	void Start () {
		GetComponent<VectorText>().displayText=textAsset.text;
	}
}
