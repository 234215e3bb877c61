// Stand-in for DOTween (DG.Tweening), not the plug-in: sequences that move a transform linearly over scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal float duree;
        internal Func<Action<float>> Commencer;
    }

    public class Sequence : Tween
    {
        readonly List<(Tween tween, float debut)> Etapes = new List<(Tween, float)>();
        readonly List<Action<float>> Lancees = new List<Action<float>>();
        float temps;

        //Apres ce que la sequence contient
        public Sequence Append(Tween t)
        {
            Etapes.Add((t, Etapes.Count == 0 ? 0 : Etapes.Max(e => e.debut + e.tween.duree)));
            if (!DOTween.Sequences.Contains(this)) { DOTween.Sequences.Add(this); }
            return this;
        }

        //En meme temps que la derniere ajoutee
        public Sequence Join(Tween t)
        {
            Etapes.Add((t, Etapes.Count == 0 ? 0 : Etapes[Etapes.Count - 1].debut));
            return this;
        }

        //Une etape finie ne touche plus sa cible ; une sequence finie se remet en route si on lui ajoute une etape
        internal bool Avancer(float dt)
        {
            temps += dt;
            for (int i = 0; i < Etapes.Count && temps >= Etapes[i].debut; i++)
            {
                var (tween, debut) = Etapes[i];
                if (Lancees.Count == i) { Lancees.Add(tween.Commencer()); }
                float f = tween.duree > 0 ? Mathf.Clamp01((temps - debut) / tween.duree) : 1;
                Lancees[i]?.Invoke(f);
                if (f >= 1) { Lancees[i] = null; }
            }
            return Lancees.Count == Etapes.Count && Lancees.All(l => l == null);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Sequence> Sequences = new List<Sequence>();

        public static Sequence Sequence() => new Sequence();

        internal static void Avancer(float dt) => Sequences.RemoveAll(s => s.Avancer(dt));
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// This stub moves linearly from the position read when the step starts. Real DOTween
        /// applies its default ease, OutQuad, unless another ease is set.
        /// </summary>
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration) => new Tween
        {
            duree = duration,
            Commencer = () =>
            {
                Vector3 depart = target.position;
                return f => { if (target != null) { target.position = Vector3.Lerp(depart, endValue, f); } };
            }
        };

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration) => new Tween
        {
            duree = duration,
            Commencer = () =>
            {
                Quaternion depart = target.rotation;
                return f => { if (target != null) { target.rotation = Quaternion.Slerp(depart, Quaternion.Euler(endValue), f); } };
            }
        };
    }
}
