// A plain stand-in for Unity: the GUI, animation, particle and audio components, with no rendering or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture
    {
        public string name;
    }

    public class GUIText : Component
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
        public int fontSize;
        public Vector2 pixelOffset;
    }

    public class GUITexture : Component
    {
        public Texture texture;
        public Rect pixelInset;

        /// <summary>
        /// True when the screen point lies in pixelInset moved by the object's viewport position.
        /// </summary>
        public bool HitTest(Vector3 screenPosition)
        {
            float left = transform.position.x * Screen.width + pixelInset.x;
            float bottom = transform.position.y * Screen.height + pixelInset.y;
            return screenPosition.x >= left && screenPosition.x < left + pixelInset.width
                && screenPosition.y >= bottom && screenPosition.y < bottom + pixelInset.height;
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    public class Animator : Component
    {
        public float speed = 1;

        /// <summary>
        /// Given by the host: names the current state from the bools set so far.
        /// </summary>
        public Func<Dictionary<string, bool>, string> controller;

        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { nameHash = StringToHash(controller(bools)) };
        }

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
                hash = unchecked(hash * 31 + c);
            return hash;
        }
    }

    public class ParticleEmitter : Component
    {
        public float minEmission;
        public float maxEmission;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
