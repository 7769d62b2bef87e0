/*
 * Plays audio clips one after another on this object's AudioSource. playSoundInQueue appends a
 * clip, and can first stop playback and drop every pending clip. Update starts the clip at the
 * front once the previous clip's play time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundQueue : MonoBehaviour
{
    Queue audioQueue = new Queue();
    float m_waitTime = 0;

    public void playSoundInQueue(AudioClip ac, bool clearQueue)
    {
        if (clearQueue)
        {
            if (audioQueue != null)
            {
                audioQueue.Clear();
            }

            m_waitTime = 0;
            GetComponent<AudioSource>().Stop();
        }

        if (audioQueue != null)
        {
            audioQueue.Enqueue(ac);
        }
    }

    void Update()
    {
        float dt = Time.deltaTime;

        m_waitTime -= dt;

        // m_waitTime keeps falling while the queue is empty, so a clip queued later starts on the
        // next Update.
        if(audioQueue.Count > 0 && m_waitTime < 0 )
        {
            AudioClip ac = (AudioClip) audioQueue.Peek();

            if (ac)
            {
                GetComponent<AudioSource>().clip = ac;
                GetComponent<AudioSource>().Play();
                // Waits as long as the clip plays, its length over pitch: 3 s at pitch 1.5 waits 2 s.
                m_waitTime = ac.length / GetComponent<AudioSource>().pitch;
            }
            // A null clip is dequeued without setting any wait.
            if(audioQueue != null)
            {
                audioQueue.Dequeue();
            }
        }
    }
}
