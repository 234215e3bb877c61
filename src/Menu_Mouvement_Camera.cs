/*
 * Holds a camera object, a main-position object and two Vector3 positions, all set in the
 * Inspector.
 */
using UnityEngine;

public class Menu_Mouvement_Camera : MonoBehaviour
{

    public GameObject Camera;
    public GameObject Position_Main;
    public Vector3 Position_Option;
    public Vector3 Position_Menu;

    public void Changer_Position_Camera()
    {
    }




    private void Update()
    {
    }

}
