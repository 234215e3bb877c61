/*
 * Serializable snapshot of one door at one moment: position, Euler angles, and whether it is
 * destroyed and open, all set by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class Information_Porte
{
    public Vector3 _PositionPorte;
    public Vector3 _AnglePorte;
    public bool _PorteDetruit;
    public bool _PorteOuverte;

    public Information_Porte(Vector3 PositionPorte, Vector3 AnglePorte, bool PorteDetruit, bool PorteOuverte)
    {
        _PositionPorte = PositionPorte;
        _AnglePorte = AnglePorte;
        _PorteDetruit = PorteDetruit;
        _PorteOuverte = PorteOuverte;
    }
}
