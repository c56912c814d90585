/*
 * At Start, turns off collisions between the colliders under the first Rigidbody found in this
 * hierarchy and every other collider under this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticDynamicColliderIgnorance : MonoBehaviour
{
    protected void Start()
    {
        List<Collider> l_StaticColliders = new List<Collider>(GetComponentInChildren<Rigidbody>().gameObject.GetComponentsInChildren<Collider>());
        List<Collider> l_DynamicColliders = new List<Collider>(GetComponentsInChildren<Collider>());
        // This keeps only colliders outside that Rigidbody's subtree. For example, 3 colliders
        // under it and 5 elsewhere give 15 ignored pairs.
        l_DynamicColliders.RemoveAll(l_StaticColliders.Contains);

        foreach (var l_StaticCollider in l_StaticColliders)
        {
            foreach (var l_DynamicCollider in l_DynamicColliders)
            {
                Physics.IgnoreCollision(l_StaticCollider, l_DynamicCollider);
            }
        }
    }
}
