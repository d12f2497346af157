// Stand-in for the Unity engine (not Unity itself): the components that the game uses, with no
// renderer or mixer behind them; sounds are printed as "sound: CLIP" and music as "music: ...".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float fieldOfView = 60;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("music: play " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("music: stop");
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    /// <summary>
    /// Placeholder animation clip: while its object is active it plays from the start each time
    /// the object is activated, and calls each event's method by name on that object.
    /// </summary>
    public class Animation : Component
    {
        public List<(float time, string method)> events = new List<(float time, string method)>();
        internal float time;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>In the scene's own units.</summary>
        public Vector2 position;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
