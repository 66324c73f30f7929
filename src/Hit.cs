/*
 * Holds one hit result: collider struck, hit position and surface normal.
 */
using UnityEngine;

public class Hit {

    public Collider hit;
    public Vector3 hit_pos;
    public Vector3 hit_normal;
}
