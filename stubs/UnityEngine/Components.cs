// Stand-in of the Unity engine, not the engine: the components that the game's scripts use. No
// physics dynamics (colliders and bodies only hold their values), no rendering, no sound output.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public Vector3 velocity;
    }

    public class WheelCollider : Component
    {
        public float radius = 0.5f;
        public float rpm;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Transform transform;

        internal Collision(Collider other)
        {
            transform = other.transform;
        }
    }

    /// <summary>
    /// A named blank placeholder for a sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// The speaker's stand-in: Play prints the clip's name.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    /// <summary>
    /// A named blank placeholder for a picture.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }
}
