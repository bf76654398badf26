/*
 * A projectile that destroys itself after MaxLifeTime, or on its first trigger contact, leaving
 * its explosion effect to play out.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

    public float MaxLifeTime = 5f;
    public int Daño = 20;


    public ParticleSystem m_ExplosionParticles;
    public AudioSource m_ExplosionAudio;

   

    private void Start()
    {
        // Removes bullets that hit nothing once MaxLifeTime seconds have passed.
        Destroy(gameObject, MaxLifeTime);
    }


    private void OnTriggerEnter(Collider other)
    {


        // The particles are detached first so destroying the bullet does not remove them mid-play.
        m_ExplosionParticles.transform.parent = null;

            m_ExplosionParticles.Play();

            m_ExplosionAudio.Play();

            ParticleSystem.MainModule mainModule = m_ExplosionParticles.main;
            // The effect object is removed after its main duration.
            Destroy(m_ExplosionParticles.gameObject, mainModule.duration);

            Destroy(gameObject);
     
    }
}
