using System.Collections;
using UnityEngine;

public class StakesTrap : MonoBehaviour
{
    public AreaRangeDetector rangeDetector;

    /**
     * Array de estacas. La trampa de estacas tendrá dos estacas más o menos
     */
    public Stake[] stakes;

    /**
     * Array de daños a aplicar. Si hay dos estacas, el que lance la estaca aplicará ambos daños al entity
     * que esté colisionando en ese momento con la trampa.
     */
    public Damage[] damages;

    public Weapon weapon;

    /**
     * El tiempo en el que tarda en recargar la trampa en lugar de subir las estacas
     */
    public float recoverTime = 3f;

    /**
     * El tiempo que tarda en aparecer una estaca
     */
    public float throwDuration = 0.5f;

    /**
     * El tiempo que la estaca permanece arriba
     */
    public float stillTime = 1f;

    /**
     * Partículas de hojas. Solo si hay hojarasca cubriendo la trampa de estacas
     */
    public ParticleSystem leafParticles;

    protected float currentTime;

    protected bool isActive = true;

    // Update is called once per frame
    void Update()
    {
        // Cooldown counted from activation: 3 + 0.5 + 1 = 4.5 s. That is the coroutine's 1.5 s
        // plus 3 s of recovery.
        if (!isActive)
        {
            currentTime += Time.deltaTime;
            if (currentTime >= recoverTime + throwDuration + stillTime)
            {
                currentTime = 0f;
                isActive = true;
            }
            return;
        }

        // Fires whenever armed and any target is in range.
        if (rangeDetector.targets.Count > 0)
        {
            StartCoroutine(Activate());
        }
    }

    public IEnumerator Activate()
    {
        // Cleared first so the next Update does not start a second coroutine.
        isActive = false;

        //Lanzamos las estacas al mismo tiempo.
        foreach (Stake stake in stakes)
        {
            stake.Throw(throwDuration);
        }

        if (leafParticles)
        {
            leafParticles.Play();
        }

        //A la vez que las estacas, aplicamos el ataque al elemento
        yield return new WaitForSeconds(throwDuration);
        // Rechecked, because the target may have left during the throw.
        if (rangeDetector.targets.Count > 0)
        {
            weapon.Attack(rangeDetector.targets[0]);
        }

        //Esperamos el tiempo en el que están arriba
        yield return new WaitForSeconds(stillTime);

        //Cuando las estacas están arriba, las recuperamos con el tiempo de recarga
        OnStakesLifted();
    }

    void OnStakesLifted()
    {
        foreach (Stake stake in stakes)
        {
            stake.Recover(recoverTime);
        }
    }
}
