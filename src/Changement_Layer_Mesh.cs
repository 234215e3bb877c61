/*
 * On wake, puts this object's MeshRenderer on the "Sols" sorting layer.
 */
using UnityEngine;

public class Changement_Layer_Mesh : MonoBehaviour
{
    private MeshRenderer MyRenderer;

    void Awake()
    {
        MyRenderer = gameObject.GetComponent<MeshRenderer>();

        MyRenderer.sortingLayerName = "Sols";
    }
}
