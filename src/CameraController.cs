/*
 * Each physics step closes smooth*deltaTime of the gap to a point above and behind the player,
 * e.g. 5*0.02 closes a tenth.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset = new Vector3(0, 15, -21);
    private float smooth = 5;

    private void FixedUpdate()
    {
        transform.position = Vector3.Lerp(
            transform.position,
            player.transform.position + offset,
            smooth * Time.deltaTime);
    }
}
