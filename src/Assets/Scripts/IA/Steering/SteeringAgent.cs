/// <summary>
/// The kinematic agent that troops and projectiles carry
/// </summary>
public class SteeringAgent : KinematicAgent {
}
