/*
 * Loads the scene named in Nom_Menu whenever Lancer_Menu is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinBeta_Lancer_Niveau : MonoBehaviour
{

    public string Nom_Menu = "Menu_Rk";
	
    public void Lancer_Menu()
    {
        SceneManager.LoadScene(Nom_Menu);
    }

}
