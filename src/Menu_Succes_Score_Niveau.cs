/*
 * Each time it is enabled, shows the saved achievement icons for level Numero_Niveau (no-bullet,
 * no-death, time attack). If a time is saved, it also shows the best time as
 * minutes:seconds:hundredths. This code only ever switches icons on, never off.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu_Succes_Score_Niveau : MonoBehaviour
{
    public int Numero_Niveau;
    public GameObject No_Death;
    public GameObject No_Bullet;
    public GameObject Time_Attack;
    public TextMeshProUGUI Scoring;

    float Time_Ming;

    private void OnEnable()// a chaque inspection
    {
        if(Rewind_Sauvegarde_Manager.Charger_Succes_Cac(Numero_Niveau) == true)
        {
            No_Bullet.SetActive(true);
        }
        if (Rewind_Sauvegarde_Manager.Charger_Succes_Mort(Numero_Niveau) == true)
        {
            No_Death.SetActive(true);
        }
        if (Rewind_Sauvegarde_Manager.Charger_Succes_Temps(Numero_Niveau) == true)
        {
            Time_Attack.SetActive(true);
        }
        // A saved time of 0 counts as no time, so the score text stays hidden.
        if (Rewind_Sauvegarde_Manager.Charger_Timer(Numero_Niveau) != 0)
        {
            float Recup_Chrono = Rewind_Sauvegarde_Manager.Charger_Timer(Numero_Niveau);
            // The saved timer is in hundredths of a second. For example, 12345 gives 45 hundredths
            // and 123 whole seconds, which is 3 seconds and 2 minutes, shown as 2:03:45. Minutes
            // wrap at 60.
            float Centiemes = ((int)Recup_Chrono % 100);
            float Secondes_Totales = ((int)(Recup_Chrono / 100f));
            float Secondes = (((int)Secondes_Totales) % 60); //conversion en secondes
            float Minutes = (((int)(Secondes_Totales / 60)) % 60); //conversion en minutes

            Scoring.gameObject.SetActive(true);
            Scoring.text = string.Format("{0:0}:{1:00}:{2:00}", Minutes, Secondes, Centiemes);
        }
    }

}
