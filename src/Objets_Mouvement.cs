/*
 * Moves or spins the object by Vitesse per second each frame, and does nothing while En_Rewind_Obj
 * is true. With Mouvement set, it translates along world axes. Vertical chooses forward or back,
 * using Haut to pick forward. Otherwise Gauche picks left over right. With Mouvement clear, it
 * rotates about the vertical axis, and Montre chooses Vector3.up over Vector3.down as the rotation
 * axis.
 */
using UnityEngine;

public class Objets_Mouvement : MonoBehaviour
{
    [Header("Vitese")]
    public float Vitesse;

    [Header("Mouvement")]
    public bool Mouvement;
    public bool Vertical;
    public bool Haut;
    public bool Gauche;

    [Header("Rotation")]
    public bool Montre;

    [Header("Rewind (Ne pas toucher)")]
    public bool En_Rewind_Obj = false;



    // Update is called once per frame
    void Update()
    {
        if (En_Rewind_Obj == false)
        {
            if (Mouvement == true)
            {
                if (Vertical == true)
                {
                    if (Haut == true)
                    {
                        // Scaling by Time.deltaTime keeps speed independent of frame rate. For
                        // example, Vitesse 2 at 60 frames per second moves about 0.033 units per
                        // frame, which is 2 units per second.
                        gameObject.transform.position += Vector3.forward * Vitesse * Time.deltaTime;
                    }
                    else
                    {
                        gameObject.transform.position += Vector3.back * Vitesse * Time.deltaTime;
                    }
                }
                else
                {
                    if (Gauche == true)
                    {
                        gameObject.transform.position += Vector3.left * Vitesse * Time.deltaTime;
                    }
                    else
                    {
                        gameObject.transform.position += Vector3.right * Vitesse * Time.deltaTime;
                    }
                }
            }
            else
            {
                if (Montre == true)
                {
                    gameObject.transform.Rotate(Vector3.up * Vitesse * Time.deltaTime);
                }
                else
                {
                    gameObject.transform.Rotate(Vector3.down * Vitesse * Time.deltaTime);
                }
            }
        }
    }
}
