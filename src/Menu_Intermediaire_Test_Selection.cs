using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Menu_Intermediaire_Test_Selection : MonoBehaviour// qand la fenetre  changer de plan selectionner un juste bouton sinon sa marche pas
{
    public EventSystem myEventSystem;
    public GameObject Test;
    void Awake()
    {
        Debug.Log("Popoloas");
       myEventSystem.SetSelectedGameObject(Test);
    }

}
