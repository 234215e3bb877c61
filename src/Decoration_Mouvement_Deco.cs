/*
 * Slides this object at a constant speed along one world axis picked by Mouvement (0 X, 1 Y, 2 Z),
 * toward positive values when Positif is set and negative ones otherwise.
 */
using UnityEngine;

public class Decoration_Mouvement_Deco : MonoBehaviour
{
    [HeaderAttribute("Vitese")]
    public float Vitesse;

    [HeaderAttribute("Mouvement : 0 X // 1 Y // 2 Z")]
    public int Mouvement;
    public bool Positif;

    
    /// <summary>
    /// Any Mouvement other than 0, 1 or 2 matches no case, so the object stays still.
    /// </summary>
    void Update()
    {
        //Selon le sens du mouv de l'objet
        switch (Mouvement) 
        {
            case 0:
                if (Positif == true)
                {
                    // Multiplying by Time.deltaTime makes Vitesse a distance per second whatever
                    // the frame rate: at Vitesse 4, a 0.25 s frame moves the object 1 unit.
                    gameObject.transform.position += new Vector3(1,0,0)* Vitesse * Time.deltaTime;
                }
                else { gameObject.transform.position += new Vector3(-1, 0, 0) * Vitesse * Time.deltaTime; }
                break;

            case 1:
                if (Positif == true)
                {
                    gameObject.transform.position += new Vector3(0, 1, 0) * Vitesse * Time.deltaTime;
                }else { gameObject.transform.position += new Vector3(0, -1, 0) * Vitesse * Time.deltaTime; }
                break;
            case 2:
                if (Positif == true)
                {
                    gameObject.transform.position += new Vector3(0, 0, 1) * Vitesse * Time.deltaTime;
                }
                else { gameObject.transform.position += new Vector3(0, 0, -1) * Vitesse * Time.deltaTime; }
                break;
        }

    }
}
