/*
 * Holds a name and an ordered list of transforms whose positions CollectionDraw joins.
 */
using UnityEngine;

public class CollectionPart : MonoBehaviour {
	public string collectionName = string.Empty;
	public Transform[] parts;
}
