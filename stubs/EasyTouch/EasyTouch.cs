// Stand-in for EasyTouch (HedgehogTeam.EasyTouch: BaseFinger, Gesture, EasyTouch and its static gesture events):
// written from the game's callers. Nothing reads a screen; the host plays taps, swipes and holds with PlayTap,
// PlaySwipe and PlayHold, which raise the events in EasyTouch's order. Positions are screen pixels.
using System;
using System.Collections;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class BaseFinger
    {
        public Vector2 position;
        public Vector2 startPosition;
    }

    public class Gesture : BaseFinger { }

    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void DoubleTapHandler(Gesture gesture);
        public delegate void SwipeStartHandler(Gesture gesture);
        public delegate void SwipeEndHandler(Gesture gesture);
        public delegate void LongTapEndHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;
        public static event TouchDownHandler On_TouchDown;
        public static event TouchUpHandler On_TouchUp;
        public static event SimpleTapHandler On_SimpleTap;
        public static event DoubleTapHandler On_DoubleTap;
        public static event SwipeStartHandler On_SwipeStart;
        public static event SwipeEndHandler On_SwipeEnd;
        public static event LongTapEndHandler On_LongTapEnd;

        /// <summary>Frames a swipe takes to move from its start to its end (0.15 s).</summary>
        const int SwipeFrames = 9;

        // Each player below raises events, then yields: every `yield return null` is one frame for the host to run.

        /// <summary>A quick tap: TouchStart, TouchDown, TouchUp, SimpleTap.</summary>
        public static IEnumerator PlayTap(Vector2 pos)
        {
            Raise(On_TouchStart, pos, pos);
            yield return null;
            Raise(On_TouchDown, pos, pos);
            yield return null;
            Raise(On_TouchUp, pos, pos);
            Raise(On_SimpleTap, pos, pos);
            yield return null;
        }

        /// <summary>TouchStart, SwipeStart, TouchDown on each frame while moving, SwipeEnd, TouchUp.</summary>
        public static IEnumerator PlaySwipe(Vector2 from, Vector2 to)
        {
            Raise(On_TouchStart, from, from);
            yield return null;
            for (int i = 1; i <= SwipeFrames; i++)
            {
                Vector2 at = from + (to - from) * ((float)i / SwipeFrames);
                if (i == 1) Raise(On_SwipeStart, at, from);
                Raise(On_TouchDown, at, from);
                yield return null;
            }
            Raise(On_SwipeEnd, to, from);
            Raise(On_TouchUp, to, from);
            yield return null;
        }

        /// <summary>A press held in place: TouchStart, TouchDown every frame for the time, TouchUp, LongTapEnd.</summary>
        public static IEnumerator PlayHold(Vector2 pos, float seconds)
        {
            Raise(On_TouchStart, pos, pos);
            yield return null;
            int frames = Mathf.Max(1, Mathf.CeilToInt(seconds * 60f - 0.001f));
            for (int i = 0; i < frames; i++)
            {
                Raise(On_TouchDown, pos, pos);
                yield return null;
            }
            Raise(On_TouchUp, pos, pos);
            Raise(On_LongTapEnd, pos, pos);
            yield return null;
        }

        /// <summary>Calls the handlers with a new gesture; an exception is logged as Unity would, and play goes on.</summary>
        static void Raise(Delegate handlers, Vector2 position, Vector2 startPosition)
        {
            if (handlers == null) return;
            try { handlers.DynamicInvoke(new Gesture { position = position, startPosition = startPosition }); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
    }
}
