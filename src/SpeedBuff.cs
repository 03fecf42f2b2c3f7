using System.Threading.Tasks;
using UnityEngine;

public class SpeedBuff : Buff
{
    public float duration = 10f;
    public override async void ActivateBuff(PlayerFigure player)
    {
        await Task.Run(async () =>
        {
            // Doubles and then halves the movement stats, so overlapping pickups still restore
            // them in the end. The duration, as the shield's, stands still while the game is paused.
            player.GetSpeedy(2f);
            for (var t = 0f; t < duration; t += ExitController.GameIsPaused ? 0 : .1f)
                await Task.Delay(100);
            player.GetSpeedy(0.5f);
        });
    }
}
