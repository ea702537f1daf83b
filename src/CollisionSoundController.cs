/*
 * Plays the attached audio source on any collision except with objects tagged Terrain or Wheel.
 */
using UnityEngine;

public class CollisionSoundController : MonoBehaviour
{

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag != "Terrain" && collision.transform.tag != "Wheel")
        {
            audio.Play();
        }
    }
}
