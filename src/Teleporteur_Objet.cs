/*
 * Trigger that moves any Objet_Rewind collider to the world position Position_Tp. Any Decoration
 * collider is only moved to Position_Tp's height, keeping its own x and z. Both actions run on
 * entry and again on every physics step while the collider stays inside the trigger.
 */
using UnityEngine;

public class Teleporteur_Objet : MonoBehaviour
{
    public Vector3 Position_Tp;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Objet_Rewind")
        {
            other.gameObject.transform.position = Position_Tp;
        }
        else if(other.tag == "Decoration")
        {
            other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, Position_Tp.y, other.gameObject.transform.position.z);
        }
    }

    /// <summary>
    /// Repeats the work of OnTriggerEnter on each physics step while the collider remains inside.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Objet_Rewind")
        {
            other.gameObject.transform.position = Position_Tp;
        }
        else if (other.tag == "Decoration")
        {
            other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, Position_Tp.y, other.gameObject.transform.position.z);
        }
    }
}
