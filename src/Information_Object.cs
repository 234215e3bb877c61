/*
 * Serializable snapshot of an object's position, Euler angles and destroyed flag, each set once
 * from the matching constructor argument.
 */
using UnityEngine;

[System.Serializable]
public class Information_Object
{
    public Vector3 _PositionObjet;
    public Vector3 _AngleObjet;
    public bool _ObjetDetruit;

    public Information_Object(Vector3 PositionObjet, Vector3 AngleObjet, bool ObjetDetruit)
    {
        _PositionObjet = PositionObjet;
        _AngleObjet = AngleObjet;
        _ObjetDetruit = ObjetDetruit;
    }
}
