/// <summary>
/// Starts or stops the assigned particle system; Play lets other code trigger it without an agent.
/// </summary>
public class ActionPlayParticleSystem : IAction {
	
	public UnityEngine.ParticleSystem particleSystemToPlay;
	public bool stopInstead;
	
	public override void Act(UnityEngine.GameObject ag){
		if(stopInstead){
			particleSystemToPlay.Stop();
		}else{
			particleSystemToPlay.Play();
		}
	}

	public void Play(){
		Act(null);
	}
}
