/*
 * Loads the scene for the saved current level index, capped at the last entry of Nom_Niveau.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Menu_Reprendre_Niveau : MonoBehaviour
{
    
    public string[] Nom_Niveau;


    public void Reprendre()
    {
      int i =  Rewind_Sauvegarde_Manager.Charger_Niveau_EC();
        // With five names, a saved index of 7 loads Nom_Niveau[4].
        if (i >= Nom_Niveau.Length)
        {
            i = Nom_Niveau.Length - 1;
        }

        Debug.Log(i);
        SceneManager.LoadScene(Nom_Niveau[i]);
    }
}
