/*
 * Runs the prize machine exit: the machine plays its disappear clip, the background animator plays
 * backward from its end, and the halo is hidden.
 */
using UnityEngine;

public class ExitMachine : MonoBehaviour
{
    public Animator machine;
    public Animator fonas;
    public GameObject halo;

    public void exitMachine()
    {
        fonas.speed = -1;
        machine.Play("prize_machine_disappear", -1, 0);
        // With speed -1 set above, normalized time 1 starts the clip at its last frame so it runs
        // in reverse.
        fonas.Play("machine_fonas", -1, 1);
        halo.SetActive(false);
    }

}
