using UnityEngine;

public class Dont_Destroy_Helper : MonoBehaviour
{
    void Awake()
    {   //Check if there is more than one instance of our GameObject in the Scene.
        if (FindObjectsOfType(GetType()).Length > 1) {
            //If so, destroy this instance.
            Destroy(gameObject);
        }

        //Set this GameObject (and its children) to not be destroyed when we load a new Level.
        DontDestroyOnLoad(gameObject);
    }
}
