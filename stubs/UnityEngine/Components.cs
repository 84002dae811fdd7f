// Stand-in for Unity's plain parts: renderers, sprites and textures, fonts, text meshes, audio and the Animator.
// Nothing is drawn or heard: they keep their values, and AudioSource keeps what it played so a host can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Renderer : Component {
        public bool enabled = true;
    }

    public sealed class SpriteRenderer : Renderer {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class TextMesh : Component {
        public string text = "";
        public int fontSize;
    }

    public sealed class Sprite : Object {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public sealed class Texture2D : Object {
        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>Reads the size from a PNG header; data that is not a PNG gives null.</summary>
        internal static Texture2D FromPng(byte[] png, string name) {
            if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return null;
            int Int(int at) => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
            return new Texture2D { width = Int(16), height = Int(20), name = name };
        }
    }

    public sealed class Font : Object { }
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        float startTime = float.PositiveInfinity;

        /// <summary>What was played: the clip, its volume (the source's volume times the scale) and when it starts.</summary>
        public readonly List<(AudioClip clip, float volume, float time)> played = new List<(AudioClip, float, float)>();

        public bool isPlaying => Time.time >= startTime - 1e-4f;
        public void Play() => PlayDelayed(0);
        public void PlayDelayed(float delay) { startTime = Time.time + delay; played.Add((clip, volume, startTime)); }
        public void Pause() => startTime = float.PositiveInfinity;
        public void Stop() => startTime = float.PositiveInfinity;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => played.Add((clip, volume * volumeScale, Time.time));
    }

    /// <summary>Stands for the intro animation: clipLength and clipEvent are plain data set by the scene; once enabled,
    /// after clipLength seconds the clip's animation event (clipEvent) is sent to this object.</summary>
    public sealed class Animator : Behaviour {
        public float clipLength;
        public string clipEvent = "";
        internal override void Message(string message, object arg = null) {
            if (message == "Update" && clipEvent != "" && Time.time - enabledTime >= clipLength - 1e-4f) {
                string e = clipEvent;
                clipEvent = "";
                SendMessage(e);
            }
        }
    }
}
