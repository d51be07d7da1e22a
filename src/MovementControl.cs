/*
 * Passes each public call unchanged to the GGMovement in ggmove, so anything that can reach only
 * this object can still trigger that object's throws, particles and state resets. LaserPS and
 * TorchPS map to methods with different names.
 */
using UnityEngine;

public class MovementControl : MonoBehaviour
{
    public GGMovement ggmove;

    public void SetStateOne()
    {
        ggmove.SetStateOne();
    }

    public void ThrowTomEM()
    {
        ggmove.ThrowTomEM();
    }

    public void ThrowTom()
    {
        ggmove.ThrowTom();
    }

    public void ThrowSpearEM()
    {
        ggmove.ThrowSpearEM();
    }

    public void ThrowSpear()
    {
        ggmove.ThrowSpear();
    }

    public void SetHittedAndDSamagedFalse()
    {
        ggmove.SetHittedAndDSamagedFalse();
    }

    public void SetAttackBoolFalse()
    {
        ggmove.SetAttackBoolFalse();
    }

    public void LaserPS()
    {
        ggmove.PlayLaserParticles();
    }

    public void TorchPS()
    {
        ggmove.PlayTorchParticles();
    }
}
