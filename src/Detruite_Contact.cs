/*
 * Logs the tag of every collider leaving this object's trigger.
 */
using UnityEngine;

public class Detruite_Contact : MonoBehaviour
{
    void OnTriggerExit(Collider other)
    {
        Debug.Log(other.tag);
    }
}
