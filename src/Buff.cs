using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Picked up through Figure collisions; PlayerFigure applies the buff and then destroys its object.
/// </summary>
public abstract class Buff : MonoBehaviour
{
    public abstract void ActivateBuff(PlayerFigure player);

    /// <summary>
    /// Waits out the duration in steps of 0.1 s that stand still while the game is paused.
    /// </summary>
    protected static async Task WaitUnpaused(float duration)
    {
        for (var t = 0f; t < duration; t += ExitController.GameIsPaused ? 0 : .1f)
            await Task.Delay(100);
    }
}
