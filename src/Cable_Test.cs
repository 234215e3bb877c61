/*
 * Drives a NavMeshAgent toward Destination1, using only that target's horizontal position. If
 * Obstacle is set and the agent gets within 0.5 units of that point, it is moved to Pos_Obstacle
 * and sent on to Destination2. The agent is disabled across that jump and re-enabled before the
 * new destination is assigned. ChangementCouleur swaps the TrailRenderer material, and Awake
 * starts with index 1.
 */
using UnityEngine;
using UnityEngine.AI;

public class Cable_Test : MonoBehaviour
{
    NavMeshAgent Navigation_Elec;

    public GameObject Destination1;

    public bool Obstacle = false;
    public GameObject Pos_Obstacle;
    public GameObject Destination2;

    [Header("Material")]
    public Material[] Cable_Couleur;

    void Awake()
    {
        Navigation_Elec = gameObject.GetComponent<NavMeshAgent>();

        // Replaces Destination1's y with this object's y, so only its x and z are used as the
        // target.
        Vector3 Pos_destination1 = new Vector3(Destination1.transform.position.x, gameObject.transform.position.y, Destination1.transform.position.z);
        Navigation_Elec.destination = Pos_destination1;

        ChangementCouleur(1);
    }

    // Update is called once per frame
    void Update()
    {
        float Distance1 = Vector3.Distance(transform.position, new Vector3(Destination1.transform.position.x, transform.position.y, Destination1.transform.position.z));

        // Distance is measured in the horizontal plane, because Destination1's y is swapped for
        // this object's y. Obstacle is cleared first, so the jump to Pos_Obstacle happens only
        // once per setting of the flag.
        if(Obstacle == true && Distance1 < 0.5f)
        {
            Obstacle = false;
            Navigation_Elec.enabled = false;
            Nouvelle_Position();
        }
    }

    void Nouvelle_Position()
    {
        gameObject.transform.position = new Vector3(Pos_Obstacle.transform.position.x, gameObject.transform.position.y, Pos_Obstacle.transform.position.z);
        Vector3 Pos_destination2 = new Vector3(Destination2.transform.position.x, gameObject.transform.position.y, Destination2.transform.position.z);
        Navigation_Elec.enabled = true;
        Navigation_Elec.destination = Pos_destination2;
    }

    public void ChangementCouleur(int NumColor)
    {
        // Only 0 and 1 are handled, and any other number leaves the material unchanged. Case 1
        // needs Cable_Couleur to hold at least two materials.
        switch(NumColor)
        {
            case 0:
                gameObject.GetComponent<TrailRenderer>().material = Cable_Couleur[0];
                break;
            case 1:
                gameObject.GetComponent<TrailRenderer>().material = Cable_Couleur[1];
                break;
        }
    }
}
