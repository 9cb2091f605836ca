using UnityEngine;

[RequireComponent(typeof(TargetSelector))]
/// <summary>
/// This class implements both the "turret" logic as the main events.
/// For the behaviors of "ranged attack" and "melee attack", there are auxiliar classes to
/// control such effects.
/// This class is the "core" of any tower, for it communicates all the aspects together and
/// have the final control of all things, just as ordering an attack or sending a signal to
/// any droid-like things which may need it.
/// 
/// It's possible to obtain "side effects" from this class of attack. In a melee example, it's
/// possible to send some splash damage to another entity, and a ranged main attack may have
/// subshots, which are destroyed at the time only one of them hit the target.
/// </summary>
public class Turret : MonoBehaviour, AttackerDelegate {
	
	public const string TURRET_TAG = "Turret";
	
	/// <summary>
	/// Controller responsible for either fire or cooldown effects in this turret, for
	/// only one time per turret.
	/// </summary>
	public Attacker attacker;
	
	/// <summary>
	/// Controlle responsible of defining the area of action by this turret class,
	/// communicating entities inside and outside the area to this class.
	/// </summary>
	public AreaRangeDetector rangeDetector;
	
	/// <summary>
	/// The attack target of this turret, Set by this class from the object in
	/// <see cref="Turret.attacker"/>
	/// </summary>
	public Damageable target;
	
	/// <summary>
	/// Object controller responsible of all health behavior of this class.
	/// </summary>
	public Damageable damageable;
	
	/// <summary>
	/// If a prefab is given in this field, this behavior will be applied:
	/// - On the death of the entity, the prefab given here will be instantiated in its place,
	/// with its coordinates and rotation angle, and then this entity class will be destroyed.
	/// 
	/// Usually, when this class is destroyed, the game will check, if any prefab was instantiated in this
	/// entity place: the path class will then copy the position of the attached turret, then destroying
	/// itself, leaving the new entity within the same place as well the same direction the original was.
	/// </summary>
	public GameObject prefabToReplaceOnDeath;
	
	/// <summary>
	/// Object class responsible of providing the target selection logic, supposedly.
	/// </summary>
	public TargetSelector targetSelector;
	
	/// <summary>
	/// Instead of destroying this class immediately on its destruction, the Unity defined a time lapse
	/// for it, in seconds, on which any animation and/or other effects will then be performed before
	/// finally killing this GameObject.
	/// </summary>
	public float timeToDestroy = 2f;
	
	/// <summary>
	/// This method was declared by the AttackerDelegate protocol selector; it acts as a callback,
	/// in which the turret will be prepared to an entity death of the object referenced in <see cref="Turret.attacker"/>
	/// </summary>
	void AttackerDelegate.OnEntityDead(Damageable target) {
	}
	
	/// <summary>
	/// This method was declared by the AttackerDelegate protocol selector, acting
	/// as the "UpdateTarget" method. It assigns the result of this <see cref="Turret"/> target
	/// in the object <see cref="Turret.attacker"/>
	/// </summary>
	Damageable AttackerDelegate.SelectTarget() {
		// Stores the pick so Update can drop it once it leaves the range list.
		target = targetSelector.SelectBestTarget(rangeDetector.targets);
		return target;
	}
	
	/// <summary>
	/// Unity earliest method which occurs this GameObject in the frame cycle. It basically connect all
	/// events from this class and peripheral entities, connecting them with proper logic handlers while
	/// at this cycle. For example, it connects the turret attacker to this class, so this class can send
	/// and receive specific informations from the already identified attacking handler.
	/// 
	/// It also verifies if any event was connected from other entities, and connects them to the respective
	/// handler here.
	/// </summary>
	private void Start () {
		// Makes the attacker call back into SelectTarget for its targets.
		if (attacker != null) {
			attacker.attackerDelegate = this;
		}
		
		// The death handler is hooked only when a replacement prefab is set. Without one, this
		// class never destroys the turret.
		if (damageable != null && prefabToReplaceOnDeath) {
			damageable.listeners += OnEntityDead;
		}
	}
	
	/// <summary>
	/// One of the latest Unity methods in a frame cycle, this method is called when this GameObject is destroyed.
	/// At this step is desconnected all events from other entitis to this GameObject, so no unlucky errors
	/// may happen after this GameObject destruction.
	/// </summary>
	private void OnDestroy()
	{
		if (damageable != null) {
			// Removing a handler that was never added is a no-op, so this runs unconditionally.
			damageable.listeners -= OnEntityDead;
		}
	}
	
	/// <summary>
	/// At each frame cycle, this method is called.
	/// When some logic is required to be made in this class and/or its parent, updates can be invoked
	/// in the early stages of a frame cycle, usually in this method.
	/// After the projection, movement or related logic model, when the developer wishes to use the
	/// logic which needs such updates (like animations and logic that shows the player, which cannot
	/// be invoked in the model cycle), the method LateUpdate is called.
	/// </summary>
	private void Update() {
		// The detector removes targets that exit or die. Clearing here lets the attacker choose a
		// fresh target on its next selection.
		if (target != null && !rangeDetector.targets.Contains(target)) {
			attacker.target = null;
			target = null;
			attacker.target = null;
		}
		
		attacker.Attack();
	}
	
	/// <summary>
	/// When an entity is dead, this method will check for a defined prefab, instantiating it on the current
	/// position with the current direction. It also send to destroy this GameObject after a time defined by
	/// the value of <see cref="Turret.timeToDestroy"/>
	/// </summary>
	/// <param name="entity">
	/// The dead entity.
	/// </param>
	private void OnEntityDead(Damageable entity){
		if (prefabToReplaceOnDeath != null) {
			// The replacement takes this turret's exact position and facing.
			Instantiate(prefabToReplaceOnDeath, transform.position, transform.rotation);
		}
		
		// The GameObject survives timeToDestroy seconds for effects. Removing this component at
		// once stops Update from ordering further attacks meanwhile.
		GameObject.Destroy(this.gameObject, timeToDestroy);
		Destroy(this);
	}
}
