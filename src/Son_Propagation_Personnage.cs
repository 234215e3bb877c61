using UnityEngine;

public class Son_Propagation_Personnage : MonoBehaviour
{
    GameObject Joueur;
    // Start is called before the first frame update
    void Awake()
    {
        Joueur = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(Joueur.transform.position.x, Joueur.transform.position.y, Joueur.transform.position.z);
    }
}
