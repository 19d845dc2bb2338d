/*
 * Carries one cast result: the object hit, the point, and its layer.
 */
using UnityEngine;

public class FlatRaycastHit {

    public GameObject go;
    public Vector3 point;
    public int collisionLayer;
}
