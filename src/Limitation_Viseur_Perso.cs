using UnityEngine;

public class Limitation_Viseur_Perso : MonoBehaviour
{
    GameObject Joueur;

    public float Distance_max;

    void Awake()
    {
        Joueur = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
