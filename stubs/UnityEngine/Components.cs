// Plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Orthographic only: it maps world points to the viewport and renders nothing.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 1;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3(p.x / (2 * orthographicSize * aspect) + 0.5f, p.y / (2 * orthographicSize) + 0.5f, p.z);
        }
    }

    public class Canvas : Component
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>Plays nothing: there is no sound here.</summary>
        public void Play() { }
    }

    public class AnimationState
    {
        public float length;
    }

    /// <summary>Clips and their lengths come from the view. A queued clip follows when the one before has run its length.</summary>
    public class Animation : Component
    {
        public string[] clips = new string[0];
        public float[] lengths = new float[0];
        string playing;
        float playedAt;
        readonly List<string> queue = new List<string>();

        public AnimationState this[string clipName]
        {
            get
            {
                int i = Array.IndexOf(clips, clipName);
                return i < 0 ? null : new AnimationState { length = lengths[i] };
            }
        }

        public bool Play(string clipName)
        {
            if (this[clipName] == null) return false;
            playing = clipName;
            playedAt = Time.time;
            queue.Clear();
            return true;
        }

        public void PlayQueued(string clipName) { queue.Add(clipName); }

        public bool IsPlaying(string clipName)
        {
            string current = playing;
            float t = Time.time - playedAt;
            foreach (string next in queue)
            {
                AnimationState state = this[current];
                if (state == null || t < state.length) break;
                t -= state.length;
                current = next;
            }
            return current == clipName;
        }
    }
}
