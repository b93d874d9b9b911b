/*
 * Keeps a list of ad placements loaded by polling TJManager.system: once the system exists, is not
 * a dummy and is initialised, an endless loop walks the placement list and requests each enabled
 * placement that is not already available. Each request raises the placement's counter. The loop
 * then waits while the system reports a request in flight, pauses for the success or fail wait
 * chosen in the callback, and raises onPlacementAvailable on success. Placements come from the
 * inspector or from AddPlacement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TapjoyAssistant : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last component to wake becomes the instance.
    /// </summary>
    public static TapjoyAssistant instance { get; private set; }

    [Serializable] public class Placement
    {
        [Tooltip("Name of placement as set up in Tapjoy dashboard")]
        public string name;

        [Tooltip("Maximum number of requests (set to 0 for unlimited")]
        public int maxRequests;

        /// <summary>
        /// Not saved with the component, so it starts at zero at run time and counts requests made
        /// by PlacementCR.
        /// </summary>
        [NonSerialized] public int requestCount;

        public bool enabled = true;

        [Tooltip("Time to wait after request success")]
        public float successWait = 1;

        [Tooltip("Time to wait after request failure")]
        public float failWait = 30;
    }

    // Raised when placement is available
    public static event Action<string> onPlacementAvailable;

    [SerializeField] public List<Placement> placements;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartCoroutine(StartCR());
    }

    IEnumerator StartCR()
    {
        // Wait until TJManager.system exists
        while (!TJManager.system)
        {
            yield return null;
        }
        // Exit if TJManager is a dummy
        if (TJManager.system.isDummy) yield break;

        // Wait until Tapjoy is initialised
        while (!TJManager.system.isInitialised)
        {
            yield return null;
        }

        // A dummy system exits above, so the placement loop never starts for it.
        StartCoroutine(PlacementCR());

        yield return null;
    }

    public void AddPlacement(string name, int maxRequests = 0, float successWait = 1, float failWait = 60)
    {
        var placement = new Placement();
        placement.name = name;
        placement.maxRequests = maxRequests;
        placement.successWait = successWait;
        placement.failWait = failWait;
        placements.Add(placement);
    }

    IEnumerator PlacementCR()
    {
        while (true)
        {
            // Keep requesting placements that are not available
            for(int i = 0; i < placements.Count; i++)
            {
                var placement = placements[i];
                var successWait = placement.successWait;
                var failWait = placement.failWait;
                // One second is used when the placement is already available, or when the callback
                // has not yet run.
                var wait = 1f;

                // With maxRequests 3, the pass after the third request disables the placement; a
                // cap of 0 never disables it.
                if(placement.maxRequests > 0 && placement.requestCount == placement.maxRequests && placement.enabled)
                {
                    placement.enabled = false;
                }

                if(placement.enabled)
                {
                    if (!TJManager.system.IsPlacementAvailable(placement.name))
                    {
                        placement.requestCount++;
                        TJManager.system.RequestPlacement(placement.name, (bool success, string p) =>
                        {
                            // Writes the captured local, so the wait below uses this value only if
                            // the callback has run by then.
                            wait = success ? successWait : failWait;
                            if (success) onPlacementAvailable?.Invoke(placement.name);
                        });

                        while (TJManager.system.isRequestingPlacement)
                        {
                            yield return null;
                        }
                    }
                    yield return new WaitForSeconds(wait);
                }
            }
            // Yielding each pass keeps an empty or fully disabled list from blocking the frame.
            yield return null;
        }
    }
}
