/*
 * When a collider tagged "Decoration" enters this trigger, relocates it by mode Tp: 0 sets it
 * exactly at Position_Tp, while 1, 2 and 3 subtract the matching X, Y or Z of Position_Tp from its
 * own coordinate and keep the other two.
 */
using UnityEngine;

public class Decoration_Tp_Deco : MonoBehaviour
{
    public Vector3 Position_Tp;

    [HeaderAttribute("0 XYZ / 1 X / 2 Y / 3 Z")]
    public int Tp;

    void OnTriggerEnter(Collider other)
    {
        // Tp outside 0 to 3, and colliders with any other tag, leave the entering object as it is.
        switch(Tp)
        {
            case 0:
                
                if (other.tag == "Decoration")
                {
                    other.gameObject.transform.position = Position_Tp;
                }
                
                break;

            case 1:

                if (other.tag == "Decoration")
                {
                    // Example: entering at x = 30 with Position_Tp.x = 40 moves the object to x =
                    // -10, an offset rather than a placement.
                    other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x- Position_Tp.x, other.gameObject.transform.position.y, other.gameObject.transform.position.z );
                }

                break;
                

            case 2:

                if (other.tag == "Decoration")
                {
                    other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y - Position_Tp.y, other.gameObject.transform.position.z );
                }

                break;


            case 3:

                if (other.tag == "Decoration")
                {
                    other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, other.gameObject.transform.position.z - Position_Tp.z);
                }

                break;
        }
    }
}
