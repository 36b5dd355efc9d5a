/*
 * Holds two integer offsets, both 25; Start does nothing.
 */
using UnityEngine;

public class ScoreDisplays : MonoBehaviour {
    int scorePosMod = 25;
    int scorePosModAlltime = 25;

    void Start () {
    }
}
