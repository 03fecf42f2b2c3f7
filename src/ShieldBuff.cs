using System.Threading.Tasks;
using UnityEngine;

public class ShieldBuff : Buff
{
    public float duration = 10f;
    public override async void ActivateBuff(PlayerFigure player)
    {
        // The body runs on a thread-pool thread, not Unity's main thread.
        await Task.Run(async () =>
        {
            player.FeelInvincible(true);
            // Counts the duration in steps of 0.1 s that stand still while the game is paused.
            for (var t = 0f; t < duration; t += ExitController.GameIsPaused ? 0 : .1f)
                await Task.Delay(100);
            player.FeelInvincible(false);
        });
    }
}
