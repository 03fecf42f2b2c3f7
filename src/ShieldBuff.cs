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
            await WaitUnpaused(duration);
            player.FeelInvincible(false);
        });
    }
}
