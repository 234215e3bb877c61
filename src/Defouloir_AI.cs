using UnityEngine;

public class Defouloir_AI : MonoBehaviour
{
    public bool Vivant = true;

    //Appeler par les projectiles : la victime meurt une fois et quitte la scene
    public void Mort_Victime()
    {
        if (Vivant == true)
        {
            Vivant = false;
            Destroy(gameObject);
        }
    }
}
