/*
 * Inspector values for ad fetch delay and outcomes; FlurryManager destroys this component in
 * Start.
 */
using UnityEngine;

public class EditorFlurry : FlurrySystem
{
    public int fetchAdFramesDelay = 60;
    public bool fetchAdSuccess = true;
    public bool showFullscreenAdSuccess = true;
    public bool showVideoAdSuccess = true;
    public int percentagePlayed = 100;
}
