/*
 * Caches this object's Camera component at wake; its per-frame update does nothing.
 */
using UnityEngine;

public class _Test_Changement_Mode_Camera : MonoBehaviour
{
    bool Projection_Orthographic = true;
    Camera Camcam;

    
    void Awake()
    {
        Camcam = gameObject.GetComponent<Camera>();

    }

    void Update()
    {

    }
}
