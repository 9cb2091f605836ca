/*
 * Advances a particle system by real time instead of game time, so it keeps playing while the time
 * scale is zero. Each frame simulates the real seconds passed since the previous frame and then
 * records the new time.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class TimeIndependentParticleSystemPlayer : MonoBehaviour {
    protected ParticleSystem particleSystemToUpdate;

    private double lastTime;

    void Start() {
        lastTime = Time.realtimeSinceStartup;
        
        if (this.particleSystemToUpdate == null) {
            this.particleSystemToUpdate = GetComponent<ParticleSystem>();
        }
    }

    void OnEnable() {
        // Resetting the time here keeps the time spent disabled from being simulated in one jump.
        this.lastTime = Time.realtimeSinceStartup;
        
        if (this.particleSystemToUpdate == null) {
            this.particleSystemToUpdate = GetComponent<ParticleSystem>();
        }
                
        this.particleSystemToUpdate.Play();
    }

    void Update() {
        //get time since last simulation run
        float timePassed = (float) (Time.realtimeSinceStartup - lastTime);

        //simulate system for time passed
        this.particleSystemToUpdate.Simulate(timePassed, true, false);

        //update last simulation time
        lastTime = Time.realtimeSinceStartup;
    }
}
