// Stand-in for Rewired, not the plug-in: buttons, axes and the last active controller, fed by the host.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick }

    public class Controller
    {
        public ControllerType type;
    }

    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();

        internal static void Reinitialiser()
        {
            players.Joueurs.Clear();
            Player.Dernier_Controleur = null;
        }
    }

    public class PlayerHelper
    {
        internal readonly Dictionary<int, Player> Joueurs = new Dictionary<int, Player>();

        public Player GetPlayer(int playerId)
        {
            if (!Joueurs.TryGetValue(playerId, out Player joueur)) { Joueurs[playerId] = joueur = new Player(); }
            return joueur;
        }
    }

    public class ControllerHelper
    {
        /// <summary>
        /// This stub keeps one last controller shared by all players, whereas in Rewired each
        /// player reports its own.
        /// </summary>
        public Controller GetLastActiveController() => Player.Dernier_Controleur;
    }

    public class Player
    {
        //Null tant que l'hote n'a pas donne de manette, de clavier ou de souris
        public static Controller Dernier_Controleur;

        public readonly ControllerHelper controllers = new ControllerHelper();
        readonly Dictionary<string, int> Frame_Appui = new Dictionary<string, int>(), Frame_Relache = new Dictionary<string, int>();
        readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public float Vibration;

        //Un appui ou un relachement vaut pour la frame qui suit
        public void Appuyer(string bouton) => Frame_Appui[bouton] = Time.frameCount + 1;
        public void Relacher(string bouton) => Frame_Relache[bouton] = Time.frameCount + 1;
        public void Regler_Axe(string axe, float valeur) => Axes[axe] = valeur;

        public bool GetButtonDown(string actionName) => Frame_Appui.TryGetValue(actionName, out int f) && f == Time.frameCount;

        public bool GetButtonUp(string actionName) => Frame_Relache.TryGetValue(actionName, out int f) && f == Time.frameCount;

        public float GetAxis(string actionName) => Axes.TryGetValue(actionName, out float v) ? v : 0;

        /// <summary>
        /// This stub keeps only the level and ignores the motor index and duration. Rewired drives
        /// the given motor and stops it after the duration.
        /// </summary>
        public void SetVibration(int motorIndex, float motorLevel, float duration) => Vibration = motorLevel;
    }
}
