/*
 * Activates level-select buttons from the saved current level index down to index 0.
 */
using UnityEngine;

public class Menu_Selection_Niveau : MonoBehaviour
{

    public GameObject[] Tout_Les_Niveaux;
    int Current_Max_Lvl;

    private void Awake()
    {
        Current_Max_Lvl = Rewind_Sauvegarde_Manager.Charger_Niveau_EC();
        // Only one is subtracted here: with five entries, a saved 5 becomes 4. A negative value is
        // raised to 0, so the do-while always activates at least entry 0.
        if(Current_Max_Lvl >= Tout_Les_Niveaux.Length)
        {
            Current_Max_Lvl--;
        }
        if(Current_Max_Lvl < 0)
        {
            Current_Max_Lvl = 0;
        }
        do
        {
            Tout_Les_Niveaux[Current_Max_Lvl].SetActive(true);
            Current_Max_Lvl--;
        } while (Current_Max_Lvl >= 0);
    }

    


}
