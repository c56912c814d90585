/*
 * Sets the layer of a game object and every descendant, recursing depth-first through the
 * transforms; at Start it pushes the object's own layer down its hierarchy.
 */
using UnityEngine;

public class ApplyLayerToChildren : MonoBehaviour
{
    protected void Start()
    {
        ApplyLayerRecursively(transform, gameObject.layer);
    }

    public static void ApplyLayerRecursively(Transform a_Transform, int a_Layer)
    {
        a_Transform.gameObject.layer = a_Layer;
        for (int l_ChildIndex = 0; l_ChildIndex < a_Transform.GetChildCount(); ++l_ChildIndex)
        {
            ApplyLayerRecursively(a_Transform.GetChild(l_ChildIndex), a_Layer);
        }
    }
}
