// A finger on the screen during a run (the start's part): touches set for each frame of the frame loop.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Start
{
    public static class Touches
    {
        static readonly Vector2 Centre = new Vector2(540, 960);

        /// <summary>A touch down and up; the screen area under it (the topmost, the last made) takes the press.</summary>
        public static void Tap()
        {
            Frame(TouchPhase.Began, Centre, Vector2.zero);
            // The click lands between the down and up frames. Objects that also take drags are
            // passed over, and if none is left, null is passed on.
            Pointer.Click(Engine.AllObjects.LastOrDefault(g => g.activeInHierarchy && g.GetComponent<IPointerDownHandler>() != null && g.GetComponent<IDragHandler>() == null));
            Frame(TouchPhase.Ended, Centre, Vector2.zero);
        }

        /// <summary>A quick slide of 300 pixels over six frames.</summary>
        public static void Swipe(string direction)
        {
            // Any other direction, null included, slides up; six steps of 50 make the 300 pixels.
            var step = direction == "left" ? new Vector2(-50, 0) : direction == "right" ? new Vector2(50, 0) : new Vector2(0, 50);
            var at = Centre;
            Frame(TouchPhase.Began, at, Vector2.zero);
            for (int i = 0; i < 6; i++) Frame(TouchPhase.Moved, at += step, step);
            Frame(TouchPhase.Ended, at, Vector2.zero);
        }

        /// <summary>A finger kept still on the screen.</summary>
        public static void Hold(float seconds)
        {
            Frame(TouchPhase.Began, Centre, Vector2.zero);
            // The still frames come between down and up. At a frame of 1/60 second, 2 seconds
            // gives 120 of them; less than half a frame gives none.
            for (int i = 0; i < Mathf.RoundToInt(seconds / Session.Frame); i++) Frame(TouchPhase.Stationary, Centre, Vector2.zero);
            Frame(TouchPhase.Ended, Centre, Vector2.zero);
        }

        static void Frame(TouchPhase phase, Vector2 position, Vector2 delta)
        {
            // The touch is set before the step, so the frame's updates see it.
            Input.SetTouches(new Touch { phase = phase, position = position, deltaPosition = delta });
            Engine.Step(Session.Frame);
            Input.EndFrame();
        }
    }
}
